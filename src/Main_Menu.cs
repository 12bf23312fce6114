/*
 * Runs the main menu as one OnGUI state machine: private flags pick which screen is drawn, and
 * each button clears one flag and sets the next. Start loads saved player names and choices into
 * Global, then either shows the splash for three seconds or goes straight to the menu through
 * udfstart. Practice leads to an info screen. Two-player mode walks through a name and a choice
 * for each player, then a versus screen, then loads the Play scene with Global.mode, the names and
 * the indices set. Music and sound settings live in PlayerPrefs, where 0 means on, and an
 * Exit_Controller on the same object holds the menu back while its popup is up.
 */
using UnityEngine;


public class main_menu : MonoBehaviour {

	/// <summary>
	/// Every Rect in OnGUI is written for this layout size, and the GUI matrix scales it to the
	/// real screen.
	/// </summary>
	private float native_width = 1280;
	private float native_height= 800;


	public GUIStyle sound_on;
	public GUIStyle sound_off;
	public GUIStyle music_on;
	public GUIStyle music_off;
	public GUIStyle help;

	public GUIStyle btn_practice;
	public GUIStyle btn_play;
	public GUIStyle btn_rate;
	public GUIStyle btn_more_game;

	public Rect btn_practiceR;
	public Rect btn_playR;
	public Rect btn_rateR;
	public Rect btn_more_gameR;

	public Rect sound_onR;
	public Rect music_onR;
	public Rect music_bgR;

	public Texture music_bg;

	public GUIStyle yes;
	public GUIStyle no;
	public GUIStyle close;

	public GUIStyle labelStyle;

	public GUIStyle aus;
	public GUIStyle bel;
	public GUIStyle bra;
	public GUIStyle chi;
	public GUIStyle eng;
	public GUIStyle ger;
	public GUIStyle ire;
	public GUIStyle sco;
	public GUIStyle thi;
	public GUIStyle wal;

	public GUIStyle title;
	public Rect titleR;


	public Texture pbg;
	public Texture bg;
	public Texture obg;
	public Texture select_country_bg;
	public Texture quit_bg;
	public Texture help_bg;

	public Texture lod;
	public Texture splash;
	public Texture dark;

	public Texture kpp;

	/// <summary>
	/// Indexed by Global.p1 and Global.p2 on the versus screen. The choice buttons only write 0 to
	/// 9, which matches the ten slots.
	/// </summary>
	public Texture[] flags = new Texture[10];


	/// <summary>
	/// OnGUI tests these screen flags in a fixed else-if order, so only the first set flag is
	/// drawn. Each transition clears the flag it leaves.
	/// </summary>
	private bool ishelp =false;
	private bool isplay=false;
	private bool isquit=false;
	private bool issplash=false;
	private bool kala=false;
	private bool loading=false;
	private bool pinfo=false;

	/// <summary>
	/// The two-player flow runs nam1, c1, nam2, c2, vs in that order.
	/// </summary>
	private bool nam1=false;
	private bool nam2=false;

	private bool c1=false;
	private bool c2=false;

	private bool vs = false;

	public GUIStyle tbox1 ;
	public GUIStyle tbox2 ;
	public GUIStyle tboxtext1;
	public GUIStyle tboxtext2;

	public GUIStyle next;
	

	public AudioClip bg_music;
	public AudioClip click_sound;

	// EXIT POPUP
	public GUIStyle exit_guistyle;
	public GameObject exit_popup;
	public bool isOff_mainue=false;
	public Exit_Controller exit_controller;
	private bool is_show_popup=false;

	public GameObject adManager;


	public  void Start(){

		Time. timeScale=1;

		// Saved names and choices become the defaults, so the name fields open prefilled. A
		// missing key gives an empty name or index 0.
		Global.name1=PlayerPrefs.GetString("p1n",string.Empty) ;
		Global.name2=PlayerPrefs.GetString("p2n",string.Empty) ;
		Global.p1=PlayerPrefs.GetInt("p1c") ;
		Global.p2=PlayerPrefs.GetInt("p2c") ;
		// The splash is shown only when Controller.splash is false.
		if(Controller.splash==false){issplash=true; isplay=false; ishelp=false; isquit=false;}

		// The splash stays up until udfstart shows the menu.
		if(issplash) Invoke("udfstart",3); else udfstart();


		Handheld.StopActivityIndicator();

		// OnGUI reads is_popup from this component every frame while on the menu, so it must be on
		// this object or that branch hits a null reference.
		exit_controller = (Exit_Controller)gameObject.GetComponent(typeof(Exit_Controller));   

		adManager.SendMessage("ShowInterstitial");
	}


	public  void udfstart(){

		// A missing music key reads as 0, so music is on by default, and 1 means off.
		if(PlayerPrefs.GetInt("music")==0){

			audio.loop = true;
			audio.clip = bg_music;
			audio.Play();
			
		}


		// Clearing issplash here is what ends the splash screen and opens the menu.
		issplash=false; isplay=true; ishelp=false; isquit=false;

	}


	public  void Update(){

	}

	public void OnGUI(){
		GUI.depth = 1; 
		// On a 1920x1200 screen rx and ry are both 1.5, so a button at x 1200 lands at 1800. On
		// 2560x1440 rx is 2 but ry is 1.8, so the layout stretches unevenly.
		float rx = Screen.width / native_width; 
		float ry = Screen.height / native_height; 
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(rx, ry, 1)); 

		// Splash and help are checked before the menu, so either one hides the menu even if isplay
		// is set.
		if (issplash == true ) { 
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),splash);

		}

		else if(ishelp == true ){

			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg); 
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),help_bg); 
			if(GUI.Button(new Rect(1185,10,85,85),"",close)){
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				isplay=true;ishelp=false;isquit=false;pinfo=false;
			}
		}


		else if(isplay==true && exit_controller.is_popup==false){
			
			// While the exit popup is up this branch is skipped and the chain falls through to the
			// later states.
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg);
			GUI.Label(titleR,"",title);



			// Setting is_popup skips this menu branch from the next frame on, until something
			// clears it.
			if(GUI.Button(new Rect(1200,90,80,80),"",exit_guistyle)){
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				adManager.SendMessage("ShowInterstitial");
				is_show_popup=true;
				exit_controller.is_popup=true;
			}
			
			if(GUI.Button(btn_practiceR,"",btn_practice)){
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				
				// Practice mode skips names and choices and goes straight to the info screen.
				Global.mode=0;isplay=false;pinfo=true;
			}
			if(GUI.Button(btn_playR,"",btn_play)){
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				
				Global.mode=1;isplay=false;nam1=true; 
			}
			
			
			if(GUI.Button(btn_rateR,"",btn_rate)){
				if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);
				
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.topten.play.pool.snooker.pro");
			}
			
			if(GUI.Button(btn_more_gameR,"",btn_more_game)){
					if(PlayerPrefs.GetInt("sound")==0)
					audio.PlayOneShot(click_sound);

					Application.OpenURL("https://play.google.com/store/apps/developer?id=Topten+Games");
			}


			GUI.DrawTexture(music_bgR,music_bg);
			

			
			// The button drawn shows the current state, and a click flips the stored flag and
			// starts or stops the looping music at once.
			if (PlayerPrefs.GetInt("music")==0){
				if(GUI.Button(music_onR  ,"",music_on)){
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					
					PlayerPrefs.SetInt("music",1);
					audio.Stop();
				}}
			else {     
				if(GUI.Button(music_onR,"",music_off)){
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					
					PlayerPrefs.SetInt("music",0);
					audio.loop = true;
					audio.clip = bg_music;
					audio.Play();
				}}
			if (PlayerPrefs.GetInt("sound")==0){
				if(GUI.Button(sound_onR,"",sound_on)){	PlayerPrefs.SetInt("sound",1);}}
			else{ 
				// The click check here still reads the stored 1, so turning sound back on plays no
				// click.
				if(GUI.Button(sound_onR,"",sound_off)){	
					if(PlayerPrefs.GetInt("sound")==0)
						audio.PlayOneShot(click_sound);
					PlayerPrefs.SetInt("sound",0);

				}}



		}
		else if(isquit==true){
			Debug.Log ("isquit true");	

		}
		else if(pinfo==true){
	
			
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),pbg);


			// Loads the Play scene with Global.mode left at 0.
			if(GUI.Button(new Rect(1010,720,230,60),"",next)){                    
				adManager.SendMessage("ShowInterstitial");
                Application.LoadLevel ("Play");               
            }

		}
		
		else if(nam1){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);
			GUI.Label(new Rect(450,230,400,40),"",tbox1);
			Global.name1= GUI.TextField(new Rect(450,275,300,100),Global.name1,tboxtext1); 
			
			// The Next button is drawn only once the name has at least three characters. A longer
			// name is cut to nine, so a 12-character name keeps its first 9.
			if(Global.name1.Length>2 &&GUI.Button(new Rect(1010,720,230,60),"",next)){
				if(Global.name1.Length>9)
					Global.name1=Global.name1.Substring(0,9);
				PlayerPrefs.SetString("p1n",Global.name1)	;
				c1=true; nam1=false;
				
			}}
		
		
		
		
		else if(c1){
			
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),select_country_bg);
			// Each choice button writes a fixed index into Global.p1. The index follows the flags
			// array order, not the on-screen order.
			if(GUI.Button(new Rect(35,220,212,146),"",aus)){
				Global.p1=0; nam2=true; c1=false;
				
			}
			
			if(GUI.Button(new Rect(285,220,212,146),"",eng)){
				Global.p1=4; nam2=true; c1=false;
				
			}
			if(GUI.Button(new Rect(535,220,212,146),"",chi)){
				Global.p1=3; nam2=true; c1=false;
				
			}
			
			
			if(GUI.Button(new Rect(785,220,212,146),"",sco)){
				Global.p1=7; nam2=true; c1=false;
				
			}
			if(GUI.Button(new Rect(1035,220,212,146),"",wal)){
				Global.p1=9; nam2=true; c1=false;
				
			}
			
			
			if(GUI.Button(new Rect(35,420,212,146),"",bel)){
				Global.p1=1; nam2=true; c1=false;
				
			}
			if(GUI.Button(new Rect(285,420,212,146),"",thi)){
				Global.p1=8; nam2=true; c1=false;
				
			}
			if(GUI.Button(new Rect(535,420,212,146),"",ire)){
				Global.p1=6; nam2=true; c1=false;
				
			}
			
			if(GUI.Button(new Rect(785,420,212,146),"",ger)){
				Global.p1=5; nam2=true; c1=false;
				
			}
			if(GUI.Button(new Rect(1035,420,212,146),"",bra)){
				Global.p1=2; nam2=true; c1=false;
				
			}
			
			
			
		}
		
		
		
		
		
		
		
		
		
		
		
		
		else if(nam2){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);
			GUI.Label(new Rect(450,230,400,40),"",tbox2);
			Global.name2= GUI.TextField(new Rect(450,275,300,100),Global.name2,tboxtext2);
			
			if(Global.name2.Length>2 &&GUI.Button(new Rect(1010,720,230,60),"",next)){
				if(Global.name2.Length>9)
					Global.name2=Global.name2.Substring(0,9);
				PlayerPrefs.SetString("p2n",Global.name2);
				// Player one's choice is saved only here, once the second name is accepted.
				PlayerPrefs.SetInt("p1c",Global.p1);
				c2=true; nam2=false;
				
			}}
		
		
		
		
		
		
		
		else if(c2){
			
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),select_country_bg);
			// Same grid and indices as player one's screen, but it writes Global.p2 and leads to
			// the versus screen.
			if(GUI.Button(new Rect(35,220,212,146),"",aus)){
				Global.p2=0; vs=true; c2=false;
				
			}
			
			if(GUI.Button(new Rect(285,220,212,146),"",eng)){
				Global.p2=4; vs=true; c2=false;
				
			}
			if(GUI.Button(new Rect(535,220,212,146),"",chi)){
				Global.p2=3; vs=true; c2=false;
				
			}
			
			
			if(GUI.Button(new Rect(785,220,212,146),"",sco)){
				Global.p2=7; vs=true; c2=false;
				
			}
			if(GUI.Button(new Rect(1035,220,212,146),"",wal)){
				Global.p2=9; vs=true; c2=false;
				
			}
			
			
			if(GUI.Button(new Rect(35,420,212,146),"",bel)){
				Global.p2=1; vs=true; c2=false;
				
			}
			if(GUI.Button(new Rect(285,420,212,146),"",thi)){
				Global.p2=8; vs=true; c2=false;
				
			}
			if(GUI.Button(new Rect(535,420,212,146),"",ire)){
				Global.p2=6; vs=true; c2=false;
				
			}
			
			if(GUI.Button(new Rect(785,420,212,146),"",ger)){
				Global.p2=5; vs=true; c2=false;
				
			}
			if(GUI.Button(new Rect(1035,420,212,146),"",bra)){
				Global.p2=2; vs=true; c2=false;
				
			}
			
			
			
		}
		
		else if(vs){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),obg);
			// Both indices come from the choice screens, so they stay within the ten flags.
			GUI.DrawTexture(new Rect(180,254,420,292),flags[Global.p1]);
			GUI.DrawTexture(new Rect(680,254,420,292),flags[Global.p2]);
			
			GUI.Label(new Rect(0,0,native_width,native_height),"VS",labelStyle );
			GUI.Label(new Rect(180,550,420,100),Global.name1,labelStyle );
			GUI.Label(new Rect(680,550,420,100),Global.name2,labelStyle );
			
			
			
			if(GUI.Button(new Rect(1010,720,230,60),"",next)){                    
				// Player two's choice is saved only when the match starts.
				PlayerPrefs.SetInt("p2c",Global.p2);
				adManager.SendMessage("ShowInterstitial");
                Application.LoadLevel ("Play");               
            }
			
			
			
		}
		
		
		
		
		if(loading==true){
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),bg); 
			GUI.DrawTexture(new Rect(0,0,native_width,native_height),dark); 
			
			GUI.DrawTexture(new Rect(native_width/2-(lod.width/2),native_height/2-(lod.height/2),lod.width,lod.height),lod);
			
			
		}
		
		
		
		
	}
	/// <summary>
	/// Returns to the main menu and clears the help, quit and info states. The name and choice
	/// flags are left as they are.
	/// </summary>
	public void not_end(){isplay=true; ishelp=false; isquit=false; pinfo=false;}
}
