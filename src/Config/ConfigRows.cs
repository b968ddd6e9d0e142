using System;
using System.Collections.Generic;

namespace Config
{
    /// <summary>
    /// An item award of a dungeon chapter: which item (its icon's sprite name) and how many are given.
    /// </summary>
    [Serializable]
    public class AwardItem
    {
        public int itemId;
        public int count;
    }

    /// <summary>
    /// A value award of a dungeon chapter.
    /// </summary>
    [Serializable]
    public class AwardValue
    {
    }

    /// <summary>
    /// Attributes a wakan level adds.
    /// </summary>
    [Serializable]
    public class Attrs
    {
        public List<AttrsData> add;
    }

    /// <summary>
    /// One attribute: its PLAYER_FIGHT_* name and the amount.
    /// </summary>
    [Serializable]
    public class AttrsData
    {
        public string fightName;
        public int fightValue;
    }
}
