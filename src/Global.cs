/*
 * Static match state shared by all scripts and kept across scene loads. ball.Start reads and sets
 * mnum to decide which ball begins with next true.
 */
using UnityEngine;

[System.Serializable]
public class Global : MonoBehaviour {

	[System.NonSerialized]
	public static int mode = 1;
	[System.NonSerialized]
	public static bool player1;
	[System.NonSerialized]
	public static bool mnum;
	[System.NonSerialized]
	public static int p1;
	[System.NonSerialized]
	public static int p2;
	[System.NonSerialized]
	public static string name1;
	[System.NonSerialized]
	public static string name2;
}
