/*
 * Drives a UI sprite from a PlayAnimation timer. Start configures the player and optionally plays
 * it. Update copies each new frame name onto the sprite and switches to the atlas that holds that
 * name. The timer only writes spriteName and playEnd; this component polls them every frame and
 * fires call_back_end once per finish by clearing playEnd.
 */
using UnityEngine;

public class FrameMultipleAnimation : MonoBehaviour {
	public UIAtlas[] all_atlas;

	public string atlasSpriteName;
	public int animationLength;
	public bool isLoop;
	public int frameRate = 30;
	private PlayAnimation PlayAnimation_ins = new PlayAnimation ();
	public bool isZeroBegan = true;
	public bool stopResume = true;
	public bool autoPlay = true;

	public Call_Back_FrameAniamtion_End call_back_end { get; set; }

	void Start () {
		PlayAnimation_ins.InitPlayAnimation (animationLength, atlasSpriteName);
		// The timer takes milliseconds per frame, so a frameRate of 30 gives about 33.3 ms.
		PlayAnimation_ins.SpeedDeltaTime = 1000f/frameRate;
		PlayAnimation_ins.isZeroBegan = isZeroBegan;
		PlayAnimation_ins.Loop = isLoop;
		PlayAnimation_ins.stopResume = stopResume;
		if (autoPlay) {
			Play ();
		}
	}

	void Update() {
		if (PlayAnimation_ins.spriteName != this.gameObject.GetComponent<UISprite> ().spriteName) {
			this.gameObject.GetComponent<UISprite> ().spriteName = PlayAnimation_ins.spriteName;
			PlayAnimation_ins.next_value = false;

			this.gameObject.GetComponent<UISprite> ().atlas = all_atlas [GetAtlasIndex(PlayAnimation_ins.spriteName)];
		}
		if (PlayAnimation_ins.playEnd) {
			PlayAnimation_ins.playEnd = false;
			if (call_back_end != null) {
				call_back_end ();
			}
		}
	}

	/// <summary>
	/// Returns the last atlas whose sprite list contains the name, or 0 when none does.
	/// </summary>
	int GetAtlasIndex(string _spName) {
		int index = 0;
		for (var i = 0; i < all_atlas.Length; i++) {
			if (all_atlas[i].GetListOfSprites().Contains(_spName)) {
				index = i;
			}
		}
		return index;
	}
		

	/// <summary>
	/// The timer is not tied to the scene, so it is closed here explicitly.
	/// </summary>
	void OnApplicationQuit () {
		if (PlayAnimation_ins._timer != null) {
			PlayAnimation_ins._timer.Close ();
		}
	}

	public void Play () {
		PlayAnimation_ins.Play ();
	}
}
