/*
 * Attaches one public integer index to a GameObject.
 */
using UnityEngine;

public class UIIndex : MonoBehaviour
{
	public int index;
}
