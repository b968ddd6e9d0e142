/*
 * Defines the game's shared configuration vocabulary: a set of compile-time codes in ConfigGroup,
 * plus the serializable row shapes that config assets are made of. The codes come in groups such
 * as stat keys, currencies, goods types and subtypes, and scene, effect, skill, buff and task
 * codes; some groups are ints and some are strings. DungeonTbl, MainLineDungeonAwardTbl and
 * WakanTbl are ScriptableObject assets, and each exposes one public data list of [Serializable]
 * rows. Those rows nest smaller rows such as CostInfo, UpConds and UpCosts. None of these types
 * has methods, so there is no shared state and no required call order; all behaviour lives in the
 * code that reads these values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Config
{
    /// <summary>
    /// Every member is a const, so its value is copied into each call site at compile time. Editing
    /// a value changes behaviour only in code that is recompiled against it. Because the class is
    /// internal, these codes are reachable only from its own assembly. Several groups give 0 a
    /// meaning, such as SEX_UNLIMITED, CAREER_UNLIMITED, EFFECT_TYPE_ATTRIBUTE, SKILL_TARGET_ALL,
    /// TASK_STATE_NONE and GOODS_COLOR_WHITE. An int field left at its C# default of 0 therefore
    /// reads as that choice rather than as unset.
    /// </summary>
    internal class ConfigGroup
    {
        /// <summary>
        /// Stat keys are lower-case snake_case strings, and C# string == is ordinal and
        /// case-sensitive, so "HP" or "hp " would not match PLAYER_FIGHT_HP. Attack and defence
        /// ranges use separate min and max keys, and nothing in this class ties a min key to its
        /// max key or checks their order.
        /// </summary>
        public const string PLAYER_FIGHT_HP = "hp";                         //气血
        public const string PLAYER_FIGHT_HP_LIM = "hp_lim";                 //气血上限
        public const string PLAYER_FIGHT_MP = "mp";                         //魔法
        public const string PLAYER_FIGHT_MP_LIM = "mp_lim";                 //魔法上限
        public const string PLAYER_FIGHT_MIN_ATTACK = "min_attack";               //物攻下
        public const string PLAYER_FIGHT_MAX_ATTACK = "max_attack";               //物攻上
        public const string PLAYER_FIGHT_CURSE_VALUE = "curse_value";           //诅咒
        public const string PLAYER_FIGHT_LUCKLY_VALUE = "luckly_value";         //幸运
        public const string PLAYER_FIGHT_HP_SPEED = "hp_speed";                 //回血速度
        public const string PLAYER_FIGHT_MP_SPEED = "mp_speed";                 //回魔速度
        public const string PLAYER_FIGHT_MAX_MAGIC_ATTACK = "max_magic_attack";       //魔上
        public const string PLAYER_FIGHT_MIN_MAGIC_ATTACK = "min_magic_attack";         //魔下
        public const string PLAYER_FIGHT_MAX_TAOIST_ATTACK = "max_taoist_attack";            //道上
        public const string PLAYER_FIGHT_MIN_TAOIST_ATTACK = "min_taoist_attack";              //道下
        public const string PLAYER_FIGHT_SACRED_DAMAGE = "sacred_damage";               //圣魔（真伤）
        public const string PLAYER_FIGHT_MITIGATE_DAMAGE = "mitigate_damage";               //减伤
        public const string PLAYER_FIGHT_MAX_DEF = "max_def";                       //防御上
        public const string PLAYER_FIGHT_MIN_DEF = "min_def";                       //防御下
        public const string PLAYER_FIGHT_MAX_MAGIC_DEF = "max_magic_def";               //魔御上
        public const string PLAYER_FIGHT_MIN_MAGIC_DEF = "min_magic_def";               //魔御下
        public const string PLAYER_FIGHT_CRIT_RATIO = "crit_ratio";                     //暴击几率
        public const string PLAYER_FIGHT_CRIT_RESIST = "crit_resist";                   //暴击抵抗
        public const string PLAYER_FIGHT_HIT = "hit";                               //命中
        public const string PLAYER_FIGHT_DODGE = "dodge";                           //闪避
        public const string PLAYER_FIGHT_ATT_SPEED = "att_speed";                       //攻击速度

        /// <summary>
        /// Sex codes run from 0 to 2, so a restriction field left at its default 0 equals
        /// SEX_UNLIMITED.
        /// </summary>
        public const int SEX_UNLIMITED = 0;                                   //性别限制，无
        public const int SEX_MAN = 1;                                         //性别限制，男
        public const int SEX_WOMAN = 2;                                       //性别限制，女

        /// <summary>
        /// Career codes step by 100 rather than by 1, with 900 set apart from the three player
        /// careers. OUTPUT_TYPE_PHYSICS_ATTACK and OUTPUT_TYPE_MAGIC_ATTACK reuse 100 and 200, so a
        /// career code and an output type cannot be told apart by value alone.
        /// </summary>
        public const int CAREER_UNLIMITED = 0;                               //职业限制，无
        public const int CAREER_WARRIOR = 100;                                //职业限制，战士
        public const int CAREER_MAGE = 200;                                   //职业限制，法师
        public const int CAREER_TAOIST = 300;                                 //职业限制，道士
        public const int CAREER_MONSTER = 900;                               //职业限制，怪物

        /// <summary>
        /// Each SPECIAL_ currency key holds the same string as its PLAYER_CURRENCY_ counterpart
        /// below ("coin", "bind_coin", "gold", "bind_gold", "exp"), so both names compare equal
        /// against the same data. Putting one of each pair in the same switch is a duplicate case
        /// label compile error.
        /// </summary>
        public const string SPECIAL_PLAYER_CURRENCY_COIN = "coin";                                    //类型包括金币
        public const string SPECIAL_PLAYER_CURRENCY_BIND_COIN = "bind_coin";                             //类型包括绑定金币
        public const string SPECIAL_PLAYER_CURRENCY_GOLD = "gold";                                   //类型包括元宝
        public const string SPECIAL_PLAYER_CURRENCY_BIND_GOLD = "bind_gold";                             //类型包括绑定元宝
        public const string SPECIAL_PLAYER_CURRENCY_EXP = "exp";
        public const string PLAYER_CURRENCY_COIN = "coin";                                    //类型包括金币
        public const string PLAYER_CURRENCY_BIND_COIN = "bind_coin";                             //类型包括绑定金币
        public const string PLAYER_CURRENCY_GOLD = "gold";                                   //类型包括元宝
        public const string PLAYER_CURRENCY_BIND_GOLD = "bind_gold";                             //类型包括绑定元宝
        /// <summary>
        /// dnf and cultivation have only PLAYER_CURRENCY_ keys. This class gives them no SPECIAL_
        /// key and no goods subtype.
        /// </summary>
        public const string PLAYER_CURRENCY_DNF = "dnf";
        public const string PLAYER_CURRENCY_EXP = "exp";
        public const string PLAYER_CURRENCY_CULTIVATION = "cultivation";

        /// <summary>
        /// Level, at 1, is the only condition type defined in this class.
        /// </summary>
        public const int CONDITION_TYPE_LEVEL = 1;

        /// <summary>
        /// These give an int form of true and false for values kept as ints. GOOD_BIND_TYPE_BIND
        /// and GOOD_BIND_TYPE_UNBIND use the same 1 and 0.
        /// </summary>
        public const int BOOLEAN_TRUE = 1;                                    //布尔型，真
        public const int BOOLEAN_FALSE = 0;                                   //布尔型，假

        /// <summary>
        /// Ordinary scene types are the small numbers 1 to 3, while each dungeon type lies between
        /// SCENE_TYPE_MIN_DUNGEON (1000) and SCENE_TYPE_MAX_DUNGEON (2000). For example, 1002 falls
        /// strictly inside that band and 2 falls below it.
        /// </summary>
        public const int SCENE_TYPE_WORLD = 1;                                //场景类型：野外
        public const int SCENE_TYPE_MAIN_CITY = 2;                            //场景类型：城镇
        public const int SCENE_TYPE_NEW_COMMER = 3;                           //新手村场景
        public const int SCENE_TYPE_DUNGEON_BOSS = 1001;                      //场景类型：首领副本
        public const int SCENE_TYPE_DUNGEON_MAINLINE = 1002;
        public const int SCENE_TYPE_DUNGEON_CHONGLOU = 1003;
        /// <summary>
        /// The two bounds are not scene types themselves, because no type constant equals 1000 or
        /// 2000. A new dungeon type given a value strictly between them stays in the same band as
        /// the existing three.
        /// </summary>
        public const int SCENE_TYPE_MIN_DUNGEON = 1000;                       //场景类型：副本最小标志
        public const int SCENE_TYPE_MAX_DUNGEON = 2000;                       //场景类型：副本最大标志

        /// <summary>
        /// Value types order the five rewards differently from the currency subtypes. Exp is 1
        /// here, but GOODS_SUBTYPE_CURRENCY_EXP is 205 and GOODS_SUBTYPE_SPECIAL_EXP is 4, so
        /// converting between these groups needs an explicit mapping rather than a fixed offset.
        /// </summary>
        public const int VALUE_TYPE_EXP = 1;                           //获得经验
        public const int VALUE_TYPE_COIN = 2;                          //获得金币
        public const int VALUE_TYPE_BIND_COIN = 3;                          //获得绑定金币
        public const int VALUE_TYPE_YUANBAO = 4;                      //获得元宝
        public const int VALUE_TYPE_BIND_YUANBAO = 5;                      //获得绑定元宝
        public const string GUILD_TYPE_LEVEL = "lv";                                   //工会等级
        public const string GUILD_TYPE_BUILD_VALUE = "cur_build_value";                                   //工会建设度
        public const string GUILD_TYPE_RANK = "rank";                                   //工会排名

        /// <summary>
        /// Goods types 1 to 11 are contiguous, and 29 stands apart from them. For types 1 to 11,
        /// each subtype is the type times 100 plus a small index, so integer division recovers the
        /// type. For example, 1103 / 100 = 11 (GOODS_TYPE_STONE) and 304 / 100 = 3
        /// (GOODS_TYPE_RECOVERY).
        /// </summary>
        public const int GOODS_TYPE_EQUIP = 1;                                //商品类型，装备
        public const int GOODS_TYPE_CURRENCY = 2;                             //商品类型，货币
        public const int GOODS_TYPE_RECOVERY = 3;                                  //商品类型，药品
        public const int GOODS_TYPE_PACKAGE = 4;                                   //商品类型，礼包
        public const int GOODS_TYPE_EXP = 5;                                  //商品类型，经验
        public const int GOODS_TYPE_PROPERTY = 6;                                  //商品类型，属性
        public const int GOODS_TYPE_CONVEY = 7;                                   //商品类型，传送兵符
        public const int GOODS_TYPE_BOOK = 8;                                 //商品类型，职业书
        public const int GOODS_TYPE_OTHER = 9;                                 //商品类型，其它
        public const int GOODS_TYPE_FASHION = 10;                                //商品类型，时装
        public const int GOODS_TYPE_STONE = 11;                                //商品类型，五行石
        /// <summary>
        /// The special-currency type does not follow the times-100 rule. Its subtypes are 0 to 4,
        /// and 29 * 100 = 2900 matches none of them.
        /// </summary>
        public const int GOODS_TYPE_SPECIAL_CURRENCY = 29;                             //商品类型，特殊货币
        /// <summary>
        /// Equipment subtypes 101 to 108 have no gaps, so a range test of 101..108 selects exactly
        /// this group.
        /// </summary>
        public const int GOODS_SUBTYPE_EQUIP_WEAPON = 101;                          //商品子类型，武器
        public const int GOODS_SUBTYPE_EQUIP_HAT = 102;                             //商品子类型，头盔
        public const int GOODS_SUBTYPE_EQUIP_CLOTHES = 103;                             //商品子类型，衣服
        public const int GOODS_SUBTYPE_EQUIP_MEDAL = 104;                             //商品子类型，勋章
        public const int GOODS_SUBTYPE_EQUIP_SPECIAL_RING = 105;                           //商品子类型，特戒
        public const int GOODS_SUBTYPE_EQUIP_NECKLACE = 106;                             //商品子类型，项链
        public const int GOODS_SUBTYPE_EQUIP_BRACELET = 107;                             //商品子类型，手镯
        public const int GOODS_SUBTYPE_EQUIP_RING = 108;                             //商品子类型，戒指
        /// <summary>
        /// Currency subtypes 201 to 205 list coin, bind coin, gold, bind gold and exp in the same
        /// order as the special subtypes 0 to 4, so subtracting 201 maps one onto the other. For
        /// example, 203 - 201 = 2 = GOODS_SUBTYPE_SPECIAL_GOLD, and 205 - 201 = 4 =
        /// GOODS_SUBTYPE_SPECIAL_EXP.
        /// </summary>
        public const int GOODS_SUBTYPE_CURRENCY_COIN = 201;                             //商品子类型，金币
        public const int GOODS_SUBTYPE_CURRENCY_BIND_COIN = 202;                             //商品子类型，绑定金币
        public const int GOODS_SUBTYPE_CURRENCY_GOLD = 203;                             //商品子类型，元宝
        public const int GOODS_SUBTYPE_CURRENCY_BIND_GOLD = 204;                             //商品子类型，绑定元宝
        public const int GOODS_SUBTYPE_CURRENCY_EXP = 205;                             //商品子类型，经验
        /// <summary>
        /// The potion subtypes are declared out of numeric order, with 303 to 307 before 301 and
        /// 302. Together they still form the unbroken run 301 to 307, and each divides down to
        /// GOODS_TYPE_RECOVERY.
        /// </summary>
        public const int GOODS_SUBTYPE_POTION_TIMELY_HP_MP = 303;                             //商品子类型，即刻回复
        public const int GOODS_SUBTYPE_POTION_CONTINUED_HP = 304;                             //商品子类型，持续回复气血
        public const int GOODS_SUBTYPE_POTION_CONTINUED_MP = 305;                             //商品子类型，持续回复魔法
        public const int GOODS_SUBTYPE_POTION_POOL_HP = 306;                             //商品子类型，气血池
        public const int GOODS_SUBTYPE_POTION_POOL_MP = 307;                             //商品子类型，魔法池
        public const int GOODS_SUBTYPE_POTION_TIMELY_HP = 301;                             //商品子类型，即刻回复气血
        public const int GOODS_SUBTYPE_POTION_TIMELY_MP = 302;                             //商品子类型，即刻回复魔法
        public const int GOODS_SUBTYPE_PACKAGE_RANDOM = 401;                            //商品子类型，随机礼包
        public const int GOODS_SUBTYPE_PACKAGE_ORDINARY = 402;                            //商品子类型，普通礼包
        public const int GOODS_SUBTYPE_PACKAGE_POTION = 403;                            //商品子类型，药剂包
        public const int GOODS_SUBTYPE_EXP_TIMELY = 501;                             //商品子类型，即刻获取经验
        public const int GOODS_SUBTYPE_EXP_CONTINUED = 502;                             //商品子类型，持续获取经验
        public const int GOODS_SUBTYPE_EXP_MULTIPLE = 503;                             //商品子类型，倍增经验
        public const int GOODS_SUBTYPE_PROPERTY_TIMELY = 601;                             //商品子类型，属性及时改变
        public const int GOODS_SUBTYPE_PROPERTY_BUFFER = 602;                             //商品子类型，属性状态改变
        public const int GOODS_SUBTYPE_CONVEY_RANDOM = 701;                             //商品子类型，随机场景传送
        public const int GOODS_SUBTYPE_CONVEY_FIXED = 702;                             //商品子类型，固定场景传送
        public const int GOODS_SUBTYPE_CONVEY_SHOE = 703;                             //商品子类型，传送鞋
        public const int GOODS_SUBTYPE_BOOK_WARRIOR = 801;                             //商品子类型，战士书籍
        public const int GOODS_SUBTYPE_BOOK_MAGICIAN = 802;                             //商品子类型，法师书籍
        public const int GOODS_SUBTYPE_BOOK_TAOIST = 803;                             //商品子类型，道士书籍
        public const int GOODS_SUBTYPE_OTHER_STRENGTHEN = 901;                             //商品子类型，强化石
        public const int GOODS_SUBTYPE_OTHER_TASK = 902;                             //商品子类型，任务，不可丢弃与交换
        /// <summary>
        /// The fashion subtypes 1001 and 1002 share values with SCENE_TYPE_DUNGEON_BOSS and
        /// SCENE_TYPE_DUNGEON_MAINLINE. The two groups are told apart by the field they are read
        /// from, not by value.
        /// </summary>
        public const int GOODS_SUBTYPE_OTHER_PLAYER_PLAYER_FASHION = 1001;                            //人物时装
        public const int GOODS_SUBTYPE_OTHER_MOUNT_FASHION = 1002;                            //坐骑时装
        public const int GOODS_SUBTYPE_STONE_VENUS = 1101;                             //五行石
        public const int GOODS_SUBTYPE_STONE_JUPITER = 1102;                             //五行石
        public const int GOODS_SUBTYPE_STONE_MERCURY = 1103;                             //五行石
        public const int GOODS_SUBTYPE_STONE_MARS = 1104;                             //五行石
        public const int GOODS_SUBTYPE_STONE_SATURE = 1105;                             //五行石
        /// <summary>
        /// Special-currency subtypes start at 0, so an unset int subtype equals
        /// GOODS_SUBTYPE_SPECIAL_COIN.
        /// </summary>
        public const int GOODS_SUBTYPE_SPECIAL_COIN = 0;                             //特殊货币-金币
        public const int GOODS_SUBTYPE_SPECIAL_BIND_COIN = 1;                             //特殊货币-绑定金币
        public const int GOODS_SUBTYPE_SPECIAL_GOLD = 2;                             //特殊货币-元宝
        public const int GOODS_SUBTYPE_SPECIAL_BIND_GOLD = 3;                             //特殊货币-绑定元宝
        public const int GOODS_SUBTYPE_SPECIAL_EXP = 4;                             //特殊货币-经验

        public const int GOOD_BIND_TYPE_BIND = 1;                            //绑定                            
        public const int GOOD_BIND_TYPE_UNBIND = 0;                            //未绑定

        /// <summary>
        /// Colours rise from 0 to 4 in the order listed, so a test such as color &gt;=
        /// GOODS_COLOR_BLUE selects blue, purple and orange.
        /// </summary>
        public const int GOODS_COLOR_WHITE = 0;                       //物品颜色，白色
        public const int GOODS_COLOR_GREEN = 1;                       //物品颜色，绿色
        public const int GOODS_COLOR_BLUE = 2;                       //物品颜色，蓝色
        public const int GOODS_COLOR_PURPLE = 3;                       //物品颜色，紫色
        public const int GOODS_COLOR_ORANGE = 4;                       //物品颜色，橙色

        //buf
        public const string BUFF_COVER__TYPE = "type";                           //效果覆盖方式，按类别覆盖，如增益覆盖增益
        /// <summary>
        /// Comparison operators are numbered 1 to 6 with no 0, so an operator field left at 0
        /// matches none of them. The set contains each operator's negation as an opposite pair:
        /// GT/LE, GE/LT and EQ/NE. For example, not (x &gt; 5) is x &lt;= 5.
        /// </summary>
        public const int CONTRAST_OPERATOR_GT = 1;
        public const int CONTRAST_OPERATOR_GE = 2;
        public const int CONTRAST_OPERATOR_EQ = 3;
        public const int CONTRAST_OPERATOR_LT = 4;
        public const int CONTRAST_OPERATOR_LE = 5;
        public const int CONTRAST_OPERATOR_NE = 6;

        /// <summary>
        /// Effect types 0 to 16 form one unbroken run, while 40 and 50 sit apart. A range test of
        /// 0..16 therefore takes in every effect above except the two buff codes.
        /// </summary>
        public const int EFFECT_TYPE_ATTRIBUTE = 0;                                //属性变化效果
        public const int EFFECT_TYPE_REGAIN_HP = 1;                                //回复气血
        public const int EFFECT_TYPE_REGAIN_MP = 2;                                //回复魔法
        public const int EFFECT_TYPE_DIRECT_DAMAGE = 3;                                //直接伤害效果
        public const int EFFECT_TYPE_HIDING = 4;                                //隐身效果
        public const int EFFECT_TYPE_ABSORB_DAMAGE = 5;                                //吸收伤害效果
        public const int EFFECT_TYPE_REMISSION_DAMAGE = 6;                                //减免伤害效果
        public const int EFFECT_TYPE_FREEZE = 7;                                //冰冻效果
        public const int EFFECT_TYPE_DIZZY = 8;                                //眩晕效果
        public const int EFFECT_TYPE_EXP = 9;                                //经验获取
        public const int EFFECT_TYPE_ADD_EXP = 10;                                //经验加成
        public const int EFFECT_TYPE_REGAIN_HPMP = 11;                                //回复气血魔法
        public const int EFFECT_TYPE_HPMP_POOL = 12;                                //气血魔法池
        public const int EFFECT_TYPE_ATTACK = 13;                                //攻击
        public const int EFFECT_TYPE_MOVE = 14;                                //移动
        public const int EFFECT_TYPE_TILE = 15;                                //地面
        public const int EFFECT_TYPE_SUMMON = 16;                               //召唤
        public const int EFFECT_TYPE_REMOVE_BUFF = 40;                                  //去BUFF
        public const int EFFECT_TYPE_BUFF = 50;                                  //BUFF

        public const int MON_TYPE_XIAOGUAI = 1;                            //怪物类型：小怪
        public const int MON_TYPE_JINGYING = 2;                            //怪物类型：精英
        public const int MON_TYPE_BOSS = 3;                            //怪物类型：BOSS

        public const int OUTPUT_TYPE_PHYSICS_ATTACK = 100;                         //伤害类型，物理攻击伤害
        public const int OUTPUT_TYPE_MAGIC_ATTACK = 200;                         //伤害类型，魔法攻击伤害
        /// <summary>
        /// AI states run from 0 to 2, so an unset state field reads as AI_STATE_WALK.
        /// </summary>
        public const int AI_STATE_WALK = 0;                 //玩怪AI状态：走动
        public const int AI_STATE_XUNLUO = 1;                         //玩怪AI状态：巡逻
        public const int AI_STATE_TRACE = 2;                         //玩怪AI状态：追踪

        /// <summary>
        /// Attack-order names are lower-case strings and match only their exact spelling. For
        /// example, "maxHate" would not equal ATTACK_ORDER_MAXHATE.
        /// </summary>
        public const string ATTACK_ORDER_RANDOM = "random";
        public const string ATTACK_ORDER_MAXHATE = "maxhate";
        public const string ATTACK_ORDER_MAXDAMAGE = "maxdamage";
        public const string ATTACK_ORDER_LASTATTACK = "lastattack";

        public const string VEST_TYPE_ALL = "all";
        public const string VEST_TYPE_DEAL = "deal";

        public const string TIME_TYPE_INTEVAL = "inteval";
        public const string TIME_TYPE_NONE = "none";
        public const string TIME_TYPE_SEC_AFTER = "sec_after";
        public const string TIME_TYPE_IMMEDIATELY = "immediately";
        public const string TIME_TYPE_DAY = "day";
        public const string TIME_TYPE_WEEK = "week";
        public const string TIME_TYPE_NEED_SEC = "need_sec";

        public const int SKILL_TYPE_COMMON = 0;//常规
        public const int SKILL_TYPE_ACTIVE = 1;//主动
        public const int SKILL_TYPE_PASSIVE = 2;//被动

        /// <summary>
        /// Target codes split by value: 0 is everyone, 1 to 4 are friendly, 10 is the ground and 11
        /// to 13 are enemies. A test of target &gt;= 11 picks out exactly the enemy codes; for
        /// example, SKILL_TARGET_ENEMY_PLAYER (12) passes and SKILL_TARGET_FRIEND_ME (2) does not.
        /// </summary>
        public const int SKILL_TARGET_ALL = 0;//技能目标类型0：所有
        public const int SKILL_TARGET_FRIEND = 1;//技能目标类型1：友方
        public const int SKILL_TARGET_FRIEND_ME = 2;//技能目标类型2：友方自己
        public const int SKILL_TARGET_FRIEND_PLAYER = 3;//技能目标类型3：友方玩家
        public const int SKILL_TARGET_FRIEND_MONSTER = 4;//技能目标类型4：友方怪物
        public const int SKILL_TARGET_TILE = 10;//技能目标类型10：地面
        public const int SKILL_TARGET_ENEMY = 11;//技能目标类型11：敌人
        public const int SKILL_TARGET_ENEMY_PLAYER = 12;//技能目标类型12：敌方玩家
        public const int SKILL_TARGET_ENEMY_MONSTER = 13;//技能目标类型13：敌方怪物

        /// <summary>
        /// Range shapes are numbered 1 to 6 with no 0, so a range field left at 0 names no shape.
        /// </summary>
        public const int SKILL_RANGE_SINGLE = 1;//单体
        public const int SKILL_RANGE_BEHIND = 2;//对身后目标造成技能
        public const int SKILL_RANGE_SECTOR = 3;//根据攻击者朝向，对指定范围内的目标造成技能。
        public const int SKILL_RANGE_CIRCLE = 4;//以对象为中心，对其周围范围内的目标造成技能。
        public const int SKILL_RANGE_LITTLE_RANGE = 5;//范围-小（对附近怪物造成伤害，注意不包含BOSS）
        public const int SKILL_RANGE_BIG_RANGE = 6;//范围-大（对周围屏范围内的怪物造成伤害，注意不包含BOSS）

        /// <summary>
        /// Gain type 0 is also the default int value, so a gain-type field never filled in equals
        /// BUFF_GAIN_TYPE_ADD.
        /// </summary>
        public const int BUFF_GAIN_TYPE_ADD = 0;//BUFF持续时间叠加（同类型BUFF，每次释放会叠加时长）
        public const int BUFF_GAIN_TYPE_SUB = 1;//不叠加（同类型BUFF，每次释放时长刷新）
        public const int BUFF_GAIN_TYPE_NORMAL = 2;//忽略（同类型不能重复释放）

        /// <summary>
        /// Validity types are numbered 1 to 3 with no 0, so a field left at 0 matches none of them.
        /// </summary>
        public const int BUFF_VALID_TYPE_TIME = 1;//按时间执行BUFF
        public const int BUFF_VALID_TYPE_COUNT = 2;//按次数执行
        public const int BUFF_VALID_TYPE_ALWAYS = 3;//永久执行

        /// <summary>
        /// BUFF_FIELD_TYPE holds the same "type" string as BUFF_COVER__TYPE above. The two keys
        /// compare equal and cannot both label cases in one switch.
        /// </summary>
        public const string BUFF_FIELD_ID = "id";//buff的id
        public const string BUFF_FIELD_TYPE = "type";//buff的类型


        //任务
        public const int TASK_TYPE_MAIN = 1;                                    //任务类型，主线
        /// <summary>
        /// Task types start at 1, so 0 is not a task type.
        /// </summary>
        public const int TASK_TYPE_DAY = 2;                                 //任务类型，每日任务

        /// <summary>
        /// States rise in the order the comments describe, from 0 to 3. For example, state &gt;=
        /// TASK_STATE_FINISH covers both a finished-but-not-delivered task and a fully ended one.
        /// </summary>
        public const int TASK_STATE_NONE = 0;                                 //任务状态，无状态
        public const int TASK_STATE_ACCESS = 1;                                 //任务状态，可接
        public const int TASK_STATE_FINISH = 2;                                 //任务状态，任务完成但未交付
        public const int TASK_STATE_END = 3;                                 //任务状态，任务最终完成状态1）已完成任务目标2）已经交付任务（领取任务奖励）
        /// <summary>
        /// The access ways and the delivery ways use the same strings "auto" and "npc".
        /// TASK_ACCESS_WAY_AUTO equals TASK_DELIVERY_WAY_AUTO, so which one is meant depends only
        /// on the field being read.
        /// </summary>
        public const string TASK_ACCESS_WAY_AUTO = "auto";                                 //接受方式：自动接任务
        public const string TASK_ACCESS_WAY_NPC = "npc";                                 //接受方式：与NPC对话接任务

        public const string TASK_DELIVERY_WAY_AUTO = "auto";                                 //提交方式： 自动提交任务
        public const string TASK_DELIVERY_WAY_NPC = "npc";                                 //提交方式：和NPC对话提交任务

        /// <summary>
        /// Target types are digit strings, not ints, and they match only by string equality. "3"
        /// equals TARGET_TYPE_MONSTER, "03" does not, and an int 3 cannot be compared with it
        /// without conversion.
        /// </summary>
        public const string TARGET_TYPE_OBTAIN_GOODS = "1";                                 //任务类型，任务物品
        public const string TARGET_TYPE_TALK_NPC = "2";                                 //任务类型，对话NPC
        public const string TARGET_TYPE_MONSTER = "3";                                 //任务类型，怪物
        public const string TARGET_TYPE_COLLECTION = "4";                                 //任务类型，采集

        public const string TASK_END_EVENTS_EVENT_OPEN_FUNCTION = "open_function";                                 //任务开启功能   
        public const string TASK_END_EVENTS_EVENT_OPEN_TASK = "open_task";                                 //任务开启任务

        //五行
        public const int WAKAN_COND_WAKAN_VALUE = 1;                                    //条件1，角色武魂值
        public const int WAKAN_COND_WAKAN_LEVEL = 2;                                    //条件2，角色武魂等级
        public const int WAKAN_COND_PLAYER_LEVEL = 3;                                    //条件3，角色等级
        public const int WAKAN_COND_PLAYER_COIN = 4;                                    //条件4，角色铜钱

        //提示
        public const int TIPS_TYPE_NORMAL = 1;                                    //信息类型，跑马灯
        //播报
        public const int BROADCAST_RANGE_PERSONAL = 1;                                    //广播范围，个人
        public const int BROADCAST_RANGE_SERVER = 2;                                    //广播范围，全服
    }

    /// <summary>
    /// The [Serializable] attribute lets Unity store this class inside lists on ScriptableObject
    /// assets, as DungeonTemplate.enterCost does. The two ints are stored as an unchecked pair with
    /// no rule linking costParam to costType.
    /// </summary>
    [Serializable]
    public class CostInfo
    {
        public int costType;                        //需求类型
        public int costParam;                       //参数
    }

    /// <summary>
    /// Rewards are split into a normal set and a VIP set, each made of an item list and a value
    /// list. The four lists are independent, and nothing pairs an entry in one list with an entry
    /// in another.
    /// </summary>
    [Serializable]
    public class DungeonMainLineAward
    {
        public List<AwardItem> normalAwardItems;
        public List<AwardValue> normalAwardValues;
        public List<AwardItem> vipAwardItems;
        public List<AwardValue> vipAwardValues;
    }

    /// <summary>
    /// Unity serializes the public data list, so the dungeon rows live in the asset file rather
    /// than in code.
    /// </summary>
    public class DungeonTbl : ScriptableObject
    {
        public List<DungeonTemplate> data;
    }

    /// <summary>
    /// Layers link to each other through nextDungeonId, which holds another row's dungeonId. The
    /// class has no methods, so any lookup of that id and any check that the chain ends happen in
    /// its readers.
    /// </summary>
    [Serializable]
    public class DungeonTemplate
    {
        public int dungeonId;                           //副本ID
        public int dungeonLayer;                        //副本层数
        public int sceneId;                             //场景ID
        public int chapter;                             //章节
        public int nextDungeonId;                       //下一层ID
        /// <summary>
        /// Entry costs are a list, so one dungeon can carry several CostInfo entries at once.
        /// </summary>
        public List<CostInfo> enterCost;                //进入消耗
        public int enterCount;                          //进入次数
        public int enterCountForFree;                   //回落免费次数
        public int accomplishedCount;                   //完成后重开次数
        public int playerCountLimit;                    //人数限制
        public int playerLevelReq;                      //玩家等级
        public int vipLv;                               //VIP等级
        /// <summary>
        /// lifeTime is a plain int, and the type gives it no unit.
        /// </summary>
        public int lifeTime;                            //副本限时
        /// <summary>
        /// Award entries are bare int ids rather than AwardItem or AwardValue objects.
        /// </summary>
        public List<int> awardList;                      //结算ID列表
        /// <summary>
        /// The pass condition is free-form text, and this class defines no format for it.
        /// </summary>
        public string passCondition;
    }

    /// <summary>
    /// Rows here are DungeonMainLineAward records, and none of their fields names the dungeon a row
    /// belongs to.
    /// </summary>
    public class MainLineDungeonAwardTbl : ScriptableObject
    {
        public List<DungeonMainLineAward> data;
    }

    /// <summary>
    /// A reward-pool entry, with every field held as a plain int.
    /// </summary>
    [Serializable]
    public class RewardData
    {
        public int itemId;                          //道具或者是装备ID
        public int num;                             //数量
        public int goodBindType;                 //是否绑定
        public int percentage;                       //几率
    }

    [Serializable]
    public class RewardInfo
    {
        /// <summary>
        /// The draw count sits beside its pool in one record, so each pool carries its own count.
        /// </summary>
        public int randomCount;                     //从奖励池中，随机抽取几个
        public List<RewardData> lists;            //奖励池
    }

    /// <summary>
    /// Pairs a string key with an int amount in one serializable record.
    /// </summary>
    [Serializable]
    public class RewardType
    {
        public string key;
        public int value;
    }

    /// <summary>
    /// UpConds and UpCosts have the same shape, an int code plus an int value. They are separate
    /// types, so a list of conditions cannot be passed where a list of costs is expected.
    /// </summary>
    [Serializable]
    public class UpConds
    {
        public int cond;
        public int value;
    }

    [Serializable]
    public class UpCosts
    {
        public int cost;                     //货币类型 
        public int value;                       //货币数量
    }

    /// <summary>
    /// Unity serializes the public data list of WakanTemplate rows into the asset.
    /// </summary>
    public class WakanTbl : ScriptableObject
    {
        public List<WakanTemplate> data;
    }

    /// <summary>
    /// Conditions and costs are both lists, so a single level can require several conditions and
    /// charge several costs, alongside the attrs for that level.
    /// </summary>
    [Serializable]
    public class WakanTemplate
    {
        public int level;                                   //武魂等级
        public List<UpConds> conds;                        //升级条件列表
        public List<UpCosts> costs;                        //升级消耗列表
        public Attrs attrs;                                 //武魂属性
    }
}
