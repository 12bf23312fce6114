using UnityEngine;

public class muyic: MonoBehaviour
{
	public AudioClip bg;
	
	// Use this for initialization
	public void Start()
	{
		// Same "music" key as the main menu: 0 or unset plays.
		if(PlayerPrefs.GetInt ("music")==0){
			
			gameObject.audio.loop = true;
			gameObject.audio.clip = bg;
			gameObject.audio.Play();
			
		}
	}
	// Update is called once per frame
	public void Update()
	{

	}
}
