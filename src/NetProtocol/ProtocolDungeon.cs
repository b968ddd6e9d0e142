using ZALMERIOEngine.Net;
using ZALMERIOEngine.Net.Protocol;

namespace NetProtocol
{
	/// <summary>
	/// Replies and pushes that the dungeon and wakan data managers listen to: each code is read into
	/// its body class, as the entries in Protocol7.cs.
	/// </summary>
	[Cmd(CommandCode.DUNGEON_INFO_RESP, typeof(DungeonInfoResp), false, "副本列表")]
	class DungeonInfoRespCommand : Command{}

	[Cmd(CommandCode.DUNGEON_MAIN_LINE_AWARD_RESP, typeof(DungeonMainLineAwardResp), false, "领取章节奖励")]
	class DungeonMainLineAwardRespCommand : Command{}

	[Cmd(CommandCode.DUNGEON_MAIN_LINE_INFO_RESP, typeof(DungeonMainLineInfoResp), false, "每日次数和章节奖励")]
	class DungeonMainLineInfoRespCommand : Command{}

	[Cmd(CommandCode.DUNGEON_ACCMPLISHED_RESP, typeof(DungeonAccmplishedResp), false, "副本通关")]
	class DungeonAccmplishedRespCommand : Command{}

	[Cmd(CommandCode.DUNGEON_PROGRESS_RESP, typeof(DungeonProgressResp), false, "副本进度")]
	class DungeonProgressRespCommand : Command{}

	[Cmd(CommandCode.PLAYER_UP_WAKAN_RESP, typeof(PlayerUpWakanResp), false, "升级wakan")]
	class PlayerUpWakanRespCommand : Command{}
}
