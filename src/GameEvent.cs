/*
 * Event name constants for touches, meteor card creation and destruction, and click outcomes; each
 * value is the same text as its field name.
 */
using UnityEngine;

public class GameEvent{
	public const string TOUCH_DefaultObject = "TOUCH_DefaultObject";
	public const string TOUCH_specifiedUI = "TOUCH_specifiedUI";
	public const string TOUCH_Restart_Meteor = "TOUCH_Restart_Meteor";

	public const string MeteorCardIns_Destroy = "MeteorCardIns_Destroy";
	public const string MeteorCardIns_Generate = "MeteorCardIns_Generate";
	
	public const string ClickLiberty_notHit = "ClickLiberty_notHit";
	public const string ClickMeteor_hitedTail = "ClickMeteor_hitedTail";
	public const string ClickLiberty_oneClick = "ClickLiberty_oneClick";
}
