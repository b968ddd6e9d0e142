/*
 * Produces numbered frame names on a System.Timers.Timer. Its Elapsed handler runs on a thread
 * pool thread and only updates spriteName, next_value and playEnd for a caller to poll. Each Play
 * call resets the count and creates a new timer.
 */
using System.Timers;
public class PlayAnimation
{
	public int count = 0;
	public bool isZeroBegan = false;
	public bool stopResume = false;
	private int animationLength;
	private string name;
	public float SpeedDeltaTime;
	public Timer _timer;

	private string initSpriteName = string.Empty;

	public PlayAnimation(){}

	public void InitPlayAnimation(int animationLength, string name)
	{
		this.animationLength = animationLength;
		this.name = name;
	}

	public bool Loop { get; set; }

	public string spriteName { get; set; }
	public bool playEnd { get; set; }

	public bool next_value = false;

	public void Play()
	{
		count = 0;
		_timer = new Timer (SpeedDeltaTime);
		_timer.Elapsed += time_Elapsed;
		_timer.Enabled = true;
	}

	void time_Elapsed(object sender, ElapsedEventArgs e)
	{
		if (count < animationLength) {
			string char_name = string.Empty;
			// Zero-based names start at 00, the others at 01. With name "fx", count 0 gives "fx00"
			// or "fx01", and count 9 gives "fx09" or "fx10".
			if (isZeroBegan) {
				if (count < 10) {
					char_name = "0" + count;
				} else {
					char_name = string.Empty + count;
				}
				initSpriteName = name + "00";
			} else {
				if (count < 9) {
					char_name = "0"+(count+1);
				} else {
					char_name = string.Empty + (count+1);
				}
			
				initSpriteName = name + "01";
			}

			spriteName = name + char_name;
			count++;
			next_value = true;
		} else {
			playEnd = true;
		}

		// When looping, the tick that finishes resets the count without showing a frame. Otherwise
		// the timer stops and playEnd stays true until the caller clears it.
		if (playEnd) {
			if (Loop) {
				count = 0;
				playEnd = false;
			} else {
				if (stopResume) {
					spriteName = initSpriteName;
				}

				_timer.Stop ();
			}
		}
	}

}
