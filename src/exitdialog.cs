/*
 * Shows a full-height quit panel while isQuit is set. Escape toggles it, and a stored "eixt_dia"
 * value of 1 forces it open every frame until the panel's close button clears that value.
 */
using UnityEngine;

public class exitdialog : MonoBehaviour {
	public GUISkin mySkin;
	public bool isQuit;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			isQuit = !isQuit;
		}
		
		// This is checked after the Escape toggle, so while the stored value is 1, an Escape press
		// that closes the panel is undone in the same frame.
		if(PlayerPrefs.GetInt("eixt_dia")==1){
			isQuit=true;
		}
	}
	
	void OnGUI(){
		GUI.depth = 0;
		if(isQuit){
			GUI.Box (new Rect (Screen.width * 0.15f, Screen.height*0.0f, Screen.width * 0.7f, Screen.height*1.0f), string.Empty,mySkin.customStyles[4]);
			if(GUI.Button (new Rect(Screen.width*0.3f,Screen.height*0.75f,Screen.width*0.2f,Screen.height*0.18f),string.Empty,mySkin.customStyles[1])){
				Application.Quit();
			}
			if (GUI.Button (new Rect (Screen.width * 0.5f, Screen.height*0.75f, Screen.width * 0.2f, Screen.height * 0.18f), string.Empty,mySkin.customStyles[2]))
			{
				PlayerPrefs.SetInt("eixt_dia" , 0);
				isQuit = false;
			}
			
			if (GUI.Button (new Rect (Screen.width * 0.35f, Screen.height*0.23f, Screen.width * 0.35f, Screen.height * 0.5f), string.Empty,mySkin.customStyles[3]))
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}
			
		}
	}
}
