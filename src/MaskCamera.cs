using UnityEngine;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
public class MaskCamera : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Keeps this camera alive across scene loads.
		DontDestroyOnLoad(gameObject);
	}
}
