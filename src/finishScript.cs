/*
 * Detects that the player object has passed a per-scene finish line, then shows a level-complete
 * panel. Update compares the loaded scene name with a coordinate threshold; on crossing it, Update
 * stores flags in PlayerPrefs, including the unlock key for the next scene, and sets level_complt.
 * OnGUI draws the panel only while both level_complt and the stored "MissionComplete_E" flag are
 * set, and it freezes time. Each panel button clears both before loading a scene.
 */
using UnityEngine;

public class finishScript : MonoBehaviour {
	private string levelname;
	public bool level_complt;
	public GUISkin guiSkin;
	public AudioClip buttonClick;
	
	public bool level_ads;
	
	// Use this for initialization
	void Start () {
		// Restores normal time because the panel sets timeScale to 0 and its next-level button
		// loads the following scene without resetting it.
		Time.timeScale=1.0f;
		level_complt=false;
		level_ads = false;
		// Cached once here; the scene5 and scene6 checks below read Application.loadedLevelName
		// directly instead.
		levelname = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
		// Update keeps running while time is frozen, so once the object is past the threshold
		// these keys are written again every frame.
		if(levelname == "scene1"){
			if(transform.position.z>-409){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne2", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		
		if(levelname == "scene2"){
			if(transform.position.z>=-242){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne3", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		if(levelname == "scene4"){
			if(transform.position.z>19){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne5", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E",1);
			}
		}
		if(Application.loadedLevelName == "scene5"){
			if(transform.position.z>-820){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne6", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		if(Application.loadedLevelName == "scene6"){
			if(transform.position.z>200){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne7", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		if(levelname == "scene7"){
			if(transform.position.z>1040){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne8", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		if(levelname == "scene8" ){
			if(transform.position.z>440){
				// This scene counts as finished only when z is above 440 and the height is above
				// 228.
				if(transform.position.y>228.0f){
					PlayerPrefs.SetInt("level_ads1" , 1);
					PlayerPrefs.SetInt("sahne9", 1);
					PlayerPrefs.Save();
					level_complt=true;
					PlayerPrefs.SetInt("MissionComplete_E", 1);
				}
			}
		}
		// The last scene in this chain sets no unlock key and does not call Save.
		if(levelname == "scene10"){
			if(transform.position.z>4998){
				PlayerPrefs.SetInt("level_ads1" , 1);
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		
		
		// This scene measures progress along negative x instead of z.
		if (levelname == "scene3") {
			if(transform.position.x < -220f){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne4", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		if(levelname == "scene9"){
			if(transform.position.z > 2655.299f){
				PlayerPrefs.SetInt("level_ads1" , 1);
				PlayerPrefs.SetInt("sahne10", 1);
				PlayerPrefs.Save();
				level_complt=true;
				PlayerPrefs.SetInt("MissionComplete_E", 1);
			}
		}
		
	}
	void OnGUI(){
		GUI.skin = guiSkin;
		// Both the stored flag and level_complt must be set, so clearing the stored flag hides the
		// panel even while level_complt is true.
		if (PlayerPrefs.GetInt("MissionComplete_E") ==1)
		{
			if(level_complt){
				Time.timeScale = 0.0f;
				
				
				GUI.Box(new Rect(Screen.width*0.3f,Screen.height*0.25f,Screen.width*0.4f,Screen.height*0.6f),string.Empty,guiSkin.customStyles[9]);
				
				if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.4f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[10])){
					PlayerPrefs.SetInt("MissionComplete_E", 0);
					level_complt = false;
					// Loads by build index, so the next level is whichever scene follows this one
					// in the build order.
					Application.LoadLevel(Application.loadedLevel+1);
					if(PlayerPrefs.GetString("Sound Status")=="True"){
						audio.PlayOneShot(buttonClick,20);
					}
				}
				
				if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.55f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[12])){
					PlayerPrefs.SetInt("MissionComplete_E", 0);
					Time.timeScale = 1.0f;
					level_complt = false;
					Application.LoadLevel(Application.loadedLevel);
					if(PlayerPrefs.GetString("Sound Status")=="True"){
						audio.PlayOneShot(buttonClick,20);
					}
				}
				if(GUI.Button(new Rect(Screen.width*0.43f,Screen.height*0.7f,Screen.width*0.15f,Screen.height*0.1f),string.Empty,guiSkin.customStyles[13])){
					PlayerPrefs.SetInt("MissionComplete_E", 0);
					Time.timeScale = 1.0f;
					level_complt = false;
					Application.LoadLevel("mainMenu");
					if(PlayerPrefs.GetString("Sound Status")=="True"){
						audio.PlayOneShot(buttonClick,20);
					}
				}
				
			}
		}
		
	}
}
