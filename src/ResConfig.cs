/*
 * Lists resource locations used across the game as strings. They cover prefab paths for panels,
 * popups, meteors, effects and audio sources, config table paths, and sprite or image names. The
 * paths carry no file extension.
 */
using UnityEngine;

public class ResConfig
{
	/************  提示框UI ***************/
	public static string GUI_TipsPanel="Prefabs/PanelUI/Pop_TipUI/NormalInfo/TipsPanel";

	//OnlineTime
	public const string OT="OT";



	//Mask
	public const string Panel_Mask = "Prefabs/PanelUI/Pop_TipUI/CommonSupport/Panel_PopMask";

	// 网络请求等待面板
	public const string NetWaiting_PANEL = "Prefabs/PanelUI/Pop_TipUI/CommonSupport/Panel_NetWaiting";
	
	/// <summary>
	/// Popup prefabs sit under Prefabs/PanelUI/Pop_TipUI, in subfolders by kind: NormalInfo,
	/// CommonSupport, SystemRoot and SocketAbnormity.
	/// </summary>
	public const string PopPanel_SureTip ="Prefabs/PanelUI/Pop_TipUI/NormalInfo/PopPanel_SureTip";

    //主人公死亡弹框事件
	public const string PopPanel_QuitGame = "Prefabs/PanelUI/Pop_TipUI/SystemRoot/PopPanel_QuitGame";


	//动态提示
	public const string PopPanel_NetTip_Exce = "Prefabs/PanelUI/Pop_TipUI/SocketAbnormity/PopPanel_NetTip_Exce";


	/***********TPL目录 **********/
	public static string TPL_DUNGEON = "TPL/Resources/Config.DungeonTbl";
	/// <summary>
	/// Table entries all live under TPL/Resources and use a "Config." prefix before the table name.
	/// </summary>
	public static string TPL_MainLineDungeonAward = "TPL/Resources/Config.MainLineDungeonAwardTbl";
	public static string TPL_WAKAN="TPL/Resources/Config.WakanTbl";




	public static string DEFAULT_TEXTURE = "";	
	
	/// <summary>
	/// The IMG_ entries hold bare sprite names, not paths; each button has a normal and a pressed
	/// name.
	/// </summary>
	public static string IMG_REPORT_NORMAL = "report_normal_btn";
	
	public static string IMG_REPORT_CLICKED = "report_down_btn";
	
	public static string IMG_ARROW_UP = "arrow_up";
	
	public static string IMG_ARROW_DOWN = "arrow_down";


	/// <summary>
	/// The UP fields map to the _uncheck names and the DOWN fields to _select. The
	/// Images/RecentlyObtain_img paths further down point at images with these same names.
	/// </summary>
	public static string IMG_RECENTLY_OBTAIN_UP = "RecentlyObtain_uncheck_1";
	
	public static string IMG_RECENTLY_OBTAIN_DOWN = "RecentlyObtain_select_1";
	
	public static string IMG_MY_AWARD_UP = "MyPrize_uncheck_1";
	
	public static string IMG_MY_AWARD_DOWN = "MyPrize_select_1";


	/// <summary>
	/// Shared prefabs for the meteor play area all come from Prefabs/Common.
	/// </summary>
	public static string NormalFab_meteorCard="Prefabs/Common/Texture_meteorCard";
	public static string NormalFab_blindClicked="Prefabs/Common/Sprite_blindClicked";
	public static string NormalFab_Label_missInfo="Prefabs/Common/Label_missInfo";
	public static string MeteorNoTouchTip="Prefabs/Common/MeteorNoTouchTip";
	public static string NormalFab_Label_Sprite_combo="Prefabs/Common/Sprite_combo";
	public static string NormalFab_Label_slowMeteorComing="Prefabs/Common/Label_slowMeteorComing";

	/// <summary>
	/// 目录：星星粒子相关shezhi
	/// </summary>
	public static string initial_add_Particle="Prefabs/SpaceElement/StarCloud/Particle System1";
	/// <summary>
	/// Three numbered particle prefabs share one folder, with only the first field lacking a number
	/// suffix.
	/// </summary>
	public static string initial_add_Particle2="Prefabs/SpaceElement/StarCloud/Particle System2";
	public static string initial_add_Particle3="Prefabs/SpaceElement/StarCloud/Particle System3";
	
	/// <summary>
	/// Audio source prefabs, kept as prefabs rather than bare clips.
	/// </summary>
	public static string audioSrc_MusicExplode="Prefabs/AudioSource/MusicExplode";
	public static string audioSrc_MusicHitBody="Prefabs/AudioSource/MusicHitBody";

	//占位图预制
	public static  string IMG_loadPicFail = "Images/Common/loadPicFail";

	// 图集标题预制
	public static string GUI_PictureItem = "Prefabs/PanelUI/Panel/PictureItem";

	//记录预制
	public const string RECORD_ITEM = "Prefabs/PanelUI/Panel/PrizeBeforePanel/recordInfo";
	//公司信息预制
	public const string COMPANY_INFO_ITEM = "Prefabs/PanelUI/Panel/PrizeBeforePanel/infoItem";

	//最近获得 选中
	public static string MyPrize_select_1 = "Images/RecentlyObtain_img/MyPrize_select_1";

	//最近获得 弹起
	public static string MyPrize_uncheck_1 = "Images/RecentlyObtain_img/MyPrize_uncheck_1";

	//最近获得列表 选中
	public static string RecentlyObtain_select_1 = "Images/RecentlyObtain_img/RecentlyObtain_select_1";

	//最近获得列表 弹起
	public static string RecentlyObtain_uncheck_1 = "Images/RecentlyObtain_img/RecentlyObtain_uncheck_1";
	//mapinfo面板
	public static string  UIPanel_mapInfoPanel = "Prefabs/PanelUI/Panel/MapInfoPanel";

	//总奖励
	public static string UIPanel_award = "Prefabs/PanelUI/Panel/TreasureBoxFinalPanel";

	//奖品展示面板
	public static string UIPanel_treasureBoxPanel = "Prefabs/PanelUI/Panel/TreasureBoxPanel";

	//广告面板
	public static string GUI_AdvertisementPanel = "Prefabs/PanelUI/Panel/AdvertisementPanel";

	//領獎井配置界面
	public static string GUI_GetAwardPanel = "Prefabs/PanelUI/Panel/AwardPanel";
	//確認信息面板
	public static string GUI_ConfirmAwardPanel = "Prefabs/PanelUI/Panel/ConfirmAwardPanel";

	//成功提示面板
	public static string GUI_SuccessPanel = "Prefabs/PanelUI/Panel/SuccessPanel";

	//消混消息提示首页
	public static string GUI_NoticePanel = "Prefabs/PanelUI/Panel/NoticePanel";

	//跳转到信息界面
	public static string GUI_PrizeBeforePanel = "Prefabs/PanelUI/Panel/PrizeBeforePanel";

	//点击看大图界面
	public static string GUI_PictureShowPanel ="Prefabs/PanelUI/Panel/PictureShowPanel";

	//广告看大图界面
	public static string GUI_AdPictureShowPanel ="Prefabs/PanelUI/Panel/AdPictureShowPanel";


	//更新版本提示面板
	public static string GUI_UpdateVersionPanel = "Prefabs/PanelUI/Panel/UpdateVersionPanel";
	//分享面板
	public static string GUI_SharePanel ="Prefabs/PanelUI/Panel/SharePanel";
	//确认分享成功
	public static string GUI_ShareSuccessPanel ="Prefabs/PanelUI/Panel/ConfirmShareSuccess";
	//确认分享失败
	public static string GUI_ShareFailurePanel ="Prefabs/PanelUI/Panel/ConfirmShareFailure";

	//普通陨石
	public static string Model_Meteor="Prefabs/Meteor/MeteorTest";

	//特殊陨石
	public static string Model_Special_Meteor="Prefabs/Meteor/SpecialTestOne";

	//极速陨石
	public static string Model_Slow="Prefabs/Meteor/SlowMeteor";

	//身体爆炸
	public static string Body_Explosion =  "Prefabs/FX/BodyExplosion";

	//头部爆炸
	public static string Head_Explosion =  "Prefabs/FX/HeadExplosion";

	//头部爆炸
	public static string Slow_Head_Explosion =  "Prefabs/FX/SlowHeadExplosion";

	//碰撞星光粒子
	public static string StarBaby_GetStarExplosion1 = "Prefabs/StarBaby/HZX_explode_01";
	/// <summary>
	/// Numbered explosion prefabs 02 to 04 follow StarBaby_GetStarExplosion1, whose file ends in
	/// 01.
	/// </summary>
	public static string StarBaby_GetStarExplosion2 = "Prefabs/StarBaby/HZX_explode_02";
	public static string StarBaby_GetStarExplosion3 = "Prefabs/StarBaby/HZX_explode_03";
	public static string StarBaby_GetStarExplosion4 = "Prefabs/StarBaby/HZX_explode_04";

	public static string StarBaby = "Prefabs/StarBaby/xingzai_A";
	public static string StarBaby_fly = "Prefabs/StarBaby/xingzai_fly_01";
}
