/*
 * Scene whose birthPos holds the DungeonsView that DungeonsMediator looks up.
 */
using UnityEngine;

public class DungeonsScene : Scene
{
    public Transform birthPos;
	
	
}
