/*
 * Moves a "hurry up" sprite in a vertical loop and fades its color back and forth between red and
 * yellow while the shared isActive flag is set. The countdown header sets that flag. When the flag
 * is off, the sprite is hidden by scaling it to zero.
 */
using UnityEngine;

public class PartyMissionHurryUp : MonoBehaviour
{
	public SimSprite HurryUp;
	
	/// <summary>
	/// Channels are kept on a 0–255 scale and divided by 255 when the color is applied.
	/// </summary>
	Color Red = new Color(255, 0, 0);
	Color Yellow = new Color(248, 255, 66);
	float red, green, blue;
	bool redToYellow;
	
	private const float speed = 300f;
	public float posY;
	/// <summary>
	/// Shared by every instance; the upward sprite wraps to -600 at maxY and the downward one wraps
	/// to 600 at -maxY.
	/// </summary>
	public static float maxY;
	public bool up { get; set; }
	
	/// <summary>
	/// Shared switch, also written by the countdown header when less than a minute remains.
	/// </summary>
	static public bool isActive { get; set; }
	
	static public float upperX { get { return -280f; } }
	static public float downnerX { get { return 280f; } }
	
	void Start ()
	{
		isActive = false;
		red = Red.r;
		green = Red.g;
		blue = Red.b;
		redToYellow = true;
		gameObject.transform.localScale = Vector3.zero;
	}
	
	void Update ()
	{
		if(isActive)
		{
			gameObject.transform.localScale = Vector3.one;
			if(up)
			{
				// Moves 300 units per second: the upward sprite stays at x = -280 and the downward
				// one at x = 280.
				posY += Time.deltaTime * speed;
				gameObject.transform.localPosition = new Vector3(upperX, posY, 0);
				if(posY >= maxY) posY = -600;
			}
			else
			{
				posY -= Time.deltaTime * speed;
				gameObject.transform.localPosition = new Vector3(downnerX, posY, 0);
				if(posY <= -maxY) posY = 600;
			}
			
			if(redToYellow)
			{
				// Each channel crosses its full range in 0.5 seconds. Red drops 14 per second from
				// 255 to 248, green rises 510 per second from 0 to 255, and blue rises 132 per
				// second from 0 to 66.
				red -= (Red.r - Yellow.r) / 0.5f * Time.deltaTime;
				green -= (Red.g - Yellow.g) / 0.5f * Time.deltaTime;
				blue -= (Red.b - Yellow.b) / 0.5f * Time.deltaTime;
			}
			else
			{
				red += (Red.r - Yellow.r) / 0.5f * Time.deltaTime;
				green += (Red.g - Yellow.g) / 0.5f * Time.deltaTime;
				blue += (Red.b - Yellow.b) / 0.5f * Time.deltaTime;
			}
			HurryUp.SetColor(new Color(red/255, green/255, blue/255));
			
			// The direction flips only once all three channels have passed their target.
			if(red < Yellow.r && green > Yellow.g && blue > Yellow.b) redToYellow = false;
			else if(red > Red.r && green < Red.g && blue < Red.b) redToYellow = true;
		}
		else
		{
			gameObject.transform.localScale = Vector3.zero;
		}
	}
	
	public void Setup(bool up)
	{
		this.up = up;
		// A downward sprite is turned 180 degrees.
		if(!this.up) gameObject.transform.localEulerAngles = new Vector3(0, 0, 180);
	}
}
