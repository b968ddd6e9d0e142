/*
 * Names for the dungeon feature. Show-panel and request names go through the PureMVC facade, the
 * request ones as notification types for DungeonsCommand, while the Dung_ names are EventManager
 * events that DungeonsView listens to.
 */
using UnityEngine;

public class DungeonsNotes
{
    public const string DUNGEONS_SHOW_PANEL = "DUNGEONES_SHOW_PANEL";

    public const string DUNGEONS_ENTER = "DUNGEONS_ENTER";
    public const string DUNGEONS_QUIT = "DUNGEONS_QUIT";
	
	public const string Dung_Pro_Update = "Dung_Pro_Update";

    public const string Dung_chaAwareGet_isSuc = "Dung_chaAwareGet_isSuc";

    public const string Dung_enteredLVPass = "Dung_enteredLVPass";

    public const string DUNGEONS_RequestLatestAllInfo = "DUNGEONS_RequestLatestAllInfo";
    public const string DUNGEONS_RequestChapterAwareInfo = "DUNGEONS_RequestChapterAwareInfo";
}
