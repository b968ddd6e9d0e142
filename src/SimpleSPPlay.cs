/*
 * Cycles a SpriteRenderer through a sprite array at fps frames per second, once or in a loop.
 */
using UnityEngine;

public class SimpleSPPlay : MonoBehaviour {

	public Sprite[] Animations;
	private int index;
	float currentTime;

	SpriteRenderer  renderer;

	public float fps = 10f;
	public  bool isLoop = false;

	private bool oneceFinished = false;

	void Start () {
		renderer = GetComponent<SpriteRenderer> ();
	}

	void FixedUpdate () {
		DrawSprite ();
	}

	public void SetAnimations (Sprite[] sprites, int index)
	{
		Animations = sprites;
		this.index = index;

	}

	/// <summary>
	/// Advances a frame once the accumulated time passes 1/fps, which is 0.1 s at fps 10. A
	/// finished one-shot run wraps to index 0 and draws it once more before halting, so it ends on
	/// the first sprite.
	/// </summary>
	void DrawSprite () {

		if (!oneceFinished) {
			currentTime += Time.deltaTime;
			if (currentTime > 1f / fps) {
				index++;
				currentTime = 0;
				if (index >= Animations.Length) {
					index = 0;
					if (!isLoop) {
						oneceFinished = true;
					}
				}
			}
			renderer.sprite = Animations [index];
		}
	}
}
