/*
 * Scene subclass for the main scene that exposes one spawn transform, birthPos.
 */
using UnityEngine;

public class MainSceneScene : Scene
{
	public Transform birthPos;
}
