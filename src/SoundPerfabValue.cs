/*
 * Plays the object's audio clip on start and, for a non-looping clip unless notAutoDestroy is set,
 * destroys the object after the clip's length.
 */
using UnityEngine;
using System.Collections;

public class SoundPerfabValue : MonoBehaviour {

    public bool notAutoDestroy;

    public bool notDestroyOnload = false;

	void Start () {

        // Without a clip nothing plays and the object is never auto-destroyed.
        if ( audio.clip != null ) {

            audio.Play();

            if ( !audio.loop && !notAutoDestroy ) StartCoroutine ( WaitFor_DesAudioIns ( audio.clip.length ) );

        }

        if ( notDestroyOnload ) DontDestroyOnLoad ( gameObject );
	}
	
    private IEnumerator WaitFor_DesAudioIns ( float wt )
    {
        yield return new WaitForSeconds ( wt );
        Destroy ( gameObject );
        
    }
}
