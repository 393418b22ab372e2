/*
 * Builds each level's scene in code. Load gives Build to the engine as its build callback and then
 * loads the level. Build makes a car object with jCar, four wheel transforms, a Rigidbody, an
 * engine AudioSource, and gameOver and finishScript sharing one skin and click clip. It then adds
 * separate objects for the steering wheel, gear button and exit dialog.
 */
using UnityEngine;

/// <summary>
/// What a level's scene holds, made from the game's scripts. mainMenu holds none of them. Missing
/// art is blank: textures, clips and styles are named after their fields, a skin's custom styles
/// after the skin and their index.
/// </summary>
public static class Level {
	public static void Load(string name) {
		// Engine.Load calls build, so this must be set first. Levels loaded later through
		// Application.LoadLevel at a frame's end go through the same callback.
		Engine.build = Build;
		Engine.Load(name);
	}
	
	static void Build(string name) {
		if(name == "mainMenu")
			return;
		// The car starts before every level's finish line.
		GameObject carObject = new GameObject("car");
		carObject.transform.position = new Vector3(0, 0.5f, -1000);
		jCar car = (jCar) carObject.AddComponent(typeof(jCar));
		car.wheelFR = Wheel(carObject, "wheelFR", 0.8f, 1.3f);
		car.wheelFL = Wheel(carObject, "wheelFL", -0.8f, 1.3f);
		car.wheelBR = Wheel(carObject, "wheelBR", 0.8f, -1.3f);
		car.wheelBL = Wheel(carObject, "wheelBL", -0.8f, -1.3f);
		// Scripts get Start only in Engine.Frame, so no script starts before every component here
		// exists.
		carObject.AddComponent(typeof(Rigidbody));
		AudioSource engine = (AudioSource) carObject.AddComponent(typeof(AudioSource));
		engine.clip = new AudioClip();
		engine.clip.name = "engine";
		AudioClip buttonClick = new AudioClip();
		buttonClick.name = "buttonClick";
		// Gives styles guiSkin0 to guiSkin13. The tests spot a panel by these names in
		// Engine.drawn, for example guiSkin2 or guiSkin9.
		GUISkin guiSkin = Skin("guiSkin", 14);
		gameOver over = (gameOver) carObject.AddComponent(typeof(gameOver));
		over.guiSkin = guiSkin;
		over.buttonClick = buttonClick;
		finishScript finish = (finishScript) carObject.AddComponent(typeof(finishScript));
		finish.guiSkin = guiSkin;
		finish.buttonClick = buttonClick;
		
		Direction direksiyon = (Direction) new GameObject("direksiyon").AddComponent(typeof(Direction));
		direksiyon.wheelTexture = Texture("wheelTexture");
		car.direksiyon = direksiyon;
		
		vites gearButton = (vites) new GameObject("vites").AddComponent(typeof(vites));
		gearButton.ileri = Texture("ileri");
		gearButton.geri = Texture("geri");
		// The gear button keeps this car, so a tap on it changes car.geri.
		gearButton.car = car;
		gearButton.vitesstyle = new GUIStyle();
		gearButton.vitesstyle.name = "vitesstyle";
		
		exitdialog dialog = (exitdialog) new GameObject("exitdialog").AddComponent(typeof(exitdialog));
		// Gives styles mySkin0 to mySkin4; the tests look for mySkin4 while the dialog is open.
		dialog.mySkin = Skin("mySkin", 5);
	}
	
	/// <summary>
	/// The parent is set before localPosition, so the offset is taken from the car. For wheelFR at
	/// the start, world position is (0, 0.5, -1000) + (0.8, -0.2, 1.3) = (0.8, 0.3, -998.7).
	/// </summary>
	static Transform Wheel(GameObject car, string name, float x, float z) {
		Transform wheel = new GameObject(name).transform;
		wheel.parent = car.transform;
		wheel.localPosition = new Vector3(x, -0.2f, z);
		return wheel;
	}
	
	static Texture2D Texture(string name) {
		Texture2D texture = new Texture2D();
		texture.name = name;
		return texture;
	}
	
	static GUISkin Skin(string name, int count) {
		GUISkin skin = new GUISkin();
		skin.customStyles = new GUIStyle[count];
		for(int i = 0; i < count; i++){
			skin.customStyles[i] = new GUIStyle();
			skin.customStyles[i].name = name + i;
		}
		return skin;
	}
}
