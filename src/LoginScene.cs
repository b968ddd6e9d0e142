/*
 * Login scene type that only adds a public birthPos transform.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;

public class LoginScene : Scene
{
	public Transform birthPos;

}
