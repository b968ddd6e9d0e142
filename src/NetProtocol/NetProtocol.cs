/*
 * Plain message shapes for dungeon traffic: classes ending in Req are requests, those ending in
 * Resp are responses, and the rest are element types held in the response arrays. Field widths
 * bound the values: byte allows 0–255 and short at most 32767.
 */
namespace NetProtocol
{
    public class DungeonDetailInfo
    {
        public int dungeon_id;
        public int dungeon_type;
        /// <summary>
        /// daily_count and accomplished are bytes, so each holds 0–255.
        /// </summary>
        public byte daily_count;
        public byte accomplished;
    }

    public class MainLineAwardInfo
    {
        public byte chapter;
        public byte award_state;
    }

    public class MonProgreeInfo
    {
        public int mon_doc_id;
        public short sum;
        public short progress;
    }

    /// <summary>
    /// The dungeon id is an int, while the layer is a short.
    /// </summary>
    public class DungeonEnterReq
    {
        public int dungeon_id;
        public short dungeon_layer;
    }

    /// <summary>
    /// Carries no fields, so the request is identified by its type alone. The same holds for
    /// DungeonLeaveReq and EnterNextChonglouReq.
    /// </summary>
    public class DungeonInfoReq
    {
    }

    public class DungeonLeaveReq
    {
    }

    public class DungeonMainLineAwardReq
    {
        /// <summary>
        /// chapter is a short here but a byte in MainLineAwardInfo. A chapter above 255 fits this
        /// request but not an award entry.
        /// </summary>
        public short chapter;
    }

    public class EnterNextChonglouReq
    {
    }

    public class DungeonAccmplishedResp
    {
        public int dungeon_id;
    }

    public class DungeonChonglouInfoResp
    {
        public short layer;
    }

    public class DungeonChonglouLayerResp
    {
        public short layer;
    }

    public class DungeonInfoResp
    {
        public DungeonDetailInfo[] dungeon_detail_infos;
    }

    public class DungeonMainLineAwardResp
    {
        public byte result;
    }

    public class DungeonMainLineInfoResp
    {
        public byte daily_times;
        public byte daily_max_times;
        public MainLineAwardInfo[] award_infos;
    }

    public class DungeonProgressResp
    {
        public MonProgreeInfo[] mon_progress_list;
    }
}
