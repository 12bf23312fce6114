using UnityEngine;

[System.Serializable]
public class Controller : MonoBehaviour {

	/// <summary>
	/// Static play state shared by the menu and the cue ball: the ball on (red first), the colour
	/// touched while any colour is on, the foul's penalty and the shot's aim and power.
	/// </summary>
	[System.NonSerialized]
	public static bool splash;
	[System.NonSerialized]
	public static bool mset;
	[System.NonSerialized]
	public static bool red = true;
	[System.NonSerialized]
	public static bool any;
	[System.NonSerialized]
	public static bool yel;
	[System.NonSerialized]
	public static bool gre;
	[System.NonSerialized]
	public static bool bro;
	[System.NonSerialized]
	public static bool blu;
	[System.NonSerialized]
	public static bool pin;
	[System.NonSerialized]
	public static bool bla;
	[System.NonSerialized]
	public static bool tyel;
	[System.NonSerialized]
	public static bool tgre;
	[System.NonSerialized]
	public static bool tbro;
	[System.NonSerialized]
	public static bool tblu;
	[System.NonSerialized]
	public static bool tpin;
	[System.NonSerialized]
	public static bool tbla;
	[System.NonSerialized]
	public static int minus;
	[System.NonSerialized]
	public static Vector3 dir;
	[System.NonSerialized]
	public static float variable;
	[System.NonSerialized]
	public static float clevel;
}
