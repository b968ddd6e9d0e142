using UnityEngine;

/// <summary>
/// Root behaviour of the wakan scene, as DungeonsScene is of the dungeon scene: WakanMediator
/// finds the WakanView at birthPos.
/// </summary>
public class WakanScene : Scene
{
    public Transform birthPos;
}
