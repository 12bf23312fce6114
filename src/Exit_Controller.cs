/*
 * Draws an exit-confirmation popup with Unity's immediate-mode GUI while is_popup is true. The yes
 * button quits the application, the no button clears is_popup to hide the popup, and the rate
 * button opens a store page. Nothing in this class sets is_popup to true, so it is raised from
 * outside, for example in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Exit_Controller : MonoBehaviour {

	private float originalWidth;
	private	float originalHeight;
	public Texture main_bg;
	public Rect main_bgR;
	public Texture bg;
	public Rect bgR;
	public GUIStyle ys;
	public Rect ysR;
	public GUIStyle no;
	public Rect noR;
	public GUIStyle rate;
	public Rect rateR;
	public GUIStyle link_1;
	public Rect link_1R;
	public GUIStyle link_2;
	public Rect link_2R;
	public GUIStyle link_3;
	public Rect link_3R;
	public GUIStyle link_4;
	public Rect link_4R;
	public bool is_popup;
	
	
	public Exit_Controller()
	{
		this.originalWidth = 1280f;
		this.originalHeight = 800f;
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	private void OnGUI()
	{
		if (this.is_popup)
		{
			// Rects are laid out for 1280x800. On a 1920x1200 screen the scale is (1.5, 1.5), so
			// every Rect is stretched to match.
			Vector2 scale = new Vector2(Screen.width / this.originalWidth, Screen.height / this.originalHeight);
			Matrix4x4 matrix = Matrix4x4.identity;
			matrix.SetTRS(new Vector3(1f, 1f, 1f), Quaternion.identity, new Vector3(scale.x, scale.y, 1f));
			GUI.matrix = matrix;
			GUI.DrawTexture(this.main_bgR, this.main_bg);
			GUI.DrawTexture(this.bgR, this.bg);
			if (GUI.Button(this.ysR, string.Empty, this.ys))
			{
				Application.Quit();
			}
			if (GUI.Button(this.noR, string.Empty, this.no))
			{
				this.is_popup = false;
			}
			if (GUI.Button(this.rateR, string.Empty, this.rate))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cuegame");
			}
			// Restoring the identity matrix keeps GUI drawn later by other scripts from being
			// scaled.
			GUI.matrix = Matrix4x4.identity;
		}
	}
}
