/*
 * Toggles car.geri with an on-screen button and swaps the button's background to match.
 */
using UnityEngine;

public class vites : MonoBehaviour {
	public Texture2D ileri;
	public Texture2D geri;
	public jCar car;
	public GUIStyle vitesstyle;
	
	// Use this for initialization
	void Start () {
		if(!car.geri)
			vitesstyle.normal.background=ileri;
	}
	
	void OnGUI() {
		// Scales a 480 by 320 layout to the screen, so on a 960 by 640 screen the button lands at
		// 800, 110 with a size of 100 by 200.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 480f, Screen.height / 320f, 1f));
		if(GUI.Button(new Rect(400,55,50,100),"",vitesstyle)){
			if(!car.geri){
				car.geri=true;
				vitesstyle.normal.background=geri;
			}else{
				car.geri=false;
				vitesstyle.normal.background=ileri;
			}
		}
	}
}
