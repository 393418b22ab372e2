/*
 * Runs the in-level pause menu and the failure panel for the object it is attached to. A collision
 * with an object named "engel" sets mission_bool, which hides the pause button and shows a panel
 * offering restart or main menu. The pause button sets isPause and freezes time. Every exit button
 * sets timeScale back to 1, since the frozen value would otherwise carry into the next scene.
 */
using UnityEngine;

public class gameOver : MonoBehaviour {
	public GUISkin guiSkin;
	public GUISkin style;
	public bool isPause;
	public AudioClip buttonClick;
	
	public bool mission_bool=false;
	public bool level_complt;

	// Use this for initialization
	void Start () {
		level_complt = true;
		// Cleared at every scene start; the pause button sets it to 1.
		PlayerPrefs.SetInt("Pause_ads", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnCollisionEnter(Collision col){
		if(col.gameObject.name=="engel"){
			mission_bool=true;
			PlayerPrefs.SetInt("gameover_ads" , 1);
		}
	}
	void OnGUI(){
		GUI.skin = guiSkin;
		// Scales the label font with screen width; for example, 900 pixels wide gives size 20.
		guiSkin.customStyles[0].fontSize = Screen.width/45;
		
		if(!mission_bool){
			// Width and height both use Screen.width, so the button stays square at 8% of the
			// screen width.
			if(GUI.Button(new Rect(Screen.width*0.9f,Screen.height*0.03f,Screen.width*0.08f,Screen.width*0.08f),string.Empty,guiSkin.customStyles[1])){
				PlayerPrefs.SetInt("Pause_ads", 1);
				PlayerPrefs.SetInt("Pause",1);
				isPause=true;
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
				Time.timeScale = 0.0f;
			}
		}
		if(isPause){
			GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.25f,Screen.width*0.4f,Screen.height*0.6f),string.Empty,guiSkin.customStyles[2]);
			if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.4f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[3])){
				isPause=false;
				Time.timeScale = 1.0f;
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.55f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[4])){
				Time.timeScale = 1.0f;
				isPause=false;
				Application.LoadLevel(Application.loadedLevel);
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.7f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[5])){
				Time.timeScale = 1.0f;
				isPause=false;
				Application.LoadLevel("mainMenu");
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
			}
		}
		
		if(mission_bool){
				// Set on every GUI pass while the panel is up, so time stays frozen until a button
				// clears mission_bool.
				Time.timeScale = 0.0f;
				GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.25f,Screen.width*0.4f,Screen.height*0.5f),string.Empty,guiSkin.customStyles[6]);
			if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.4f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[7])){
				Time.timeScale = 1.0f;
				mission_bool=false;
				isPause=false;
				Application.LoadLevel(Application.loadedLevel);
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
			}
			if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.55f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[8])){
				Time.timeScale = 1.0f;
				isPause=false;
				mission_bool=false;
				Application.LoadLevel("mainMenu");
				if(PlayerPrefs.GetString("Sound Status")=="True"){
					audio.PlayOneShot(buttonClick,20);
				}
			}
		}
	}
}
