/*
 * Tests the menus through Play.Tap, which queues a tap in screen pixels and runs one frame. Panels
 * are checked by the style names recorded in Engine.drawn, and by PlayerPrefs, Time.timeScale and
 * the loaded level. A level a button loads replaces the scene at the end of that same frame, so
 * car already refers to the new car.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void QuitDialogOpensClosesQuitsAndOpensTheStore() {
		Start("scene1");
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Drew("mySkin4"));
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.False(Drew("mySkin4"));
		
		// With this pref set, the dialog's button at (550, 520) closes it and clears the pref.
		PlayerPrefs.SetInt("eixt_dia", 1);
		Frames(1);
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Drew("mySkin4"));
		Tap(550, 520);
		Frames(1);
		Assert.False(Drew("mySkin4"));
		Assert.Equal(0, PlayerPrefs.GetInt("eixt_dia"));
		
		Engine.PressKey(KeyCode.Escape);
		Frames(1);
		// The tap is made inside Output so the printed OpenURL line is captured.
		Assert.Contains("Application.OpenURL https://", Output(() => Tap(500, 300)));
		Assert.False(Engine.quit);
		Tap(380, 520);
		Assert.True(Engine.quit);
	}
	
	[Fact]
	public void GearButtonFlipsGeriAndItsTexture() {
		Start("scene1");
		Frames(1);
		vites button = Engine.All<vites>().First();
		Assert.Same(button.ileri, button.vitesstyle.normal.background);
		Tap(850, 200);
		Assert.True(car.geri);
		Assert.Same(button.geri, button.vitesstyle.normal.background);
		Tap(850, 200);
		Assert.False(car.geri);
		Assert.Same(button.ileri, button.vitesstyle.normal.background);
	}
	
	[Fact]
	public void PauseMenuStopsTimeResumesRestartsAndLeaves() {
		Start("scene1");
		Frames(1);
		// Sound Status is unset, so pausing plays no click.
		Assert.DoesNotContain("PlayOneShot", Output(() => Tap(900, 50)));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
		Assert.Equal(1, PlayerPrefs.GetInt("Pause_ads"));
		Assert.True(Drew("guiSkin2"));
		
		PlayerPrefs.SetString("Sound Status", "True");
		// With Sound Status "True", the resume button plays buttonClick. Frames still run Update
		// and OnGUI at time scale 0, which is why the buttons still work while paused.
		Assert.Contains("PlayOneShot buttonClick", Output(() => Tap(480, 280)));
		Assert.Equal(1, Time.timeScale);
		
		jCar before = car;
		Tap(900, 50);
		// The restart button reloads scene1 with a new car and time scale 1.
		Tap(480, 380);
		Assert.NotSame(before, car);
		Assert.Equal("scene1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		
		Frames(1);
		Tap(900, 50);
		Tap(480, 470);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		// mainMenu builds no objects, so no car is found.
		Assert.Null(car);
	}
	
	[Fact]
	public void CrashOnEngelShowsItsPanelInPlaceOfPause() {
		Start("scene2");
		Frames(1);
		// Collide sends OnCollisionEnter at once. The frame afterwards lets OnGUI record what the
		// panel shows.
		Engine.Collide(car.gameObject, new GameObject("tree"));
		Frames(1);
		Assert.Equal(1, Time.timeScale);
		Assert.False(Drew("guiSkin6"));
		
		// Only a collision with an object named engel stops time and shows the guiSkin6 panel,
		// with guiSkin1 no longer drawn.
		Engine.Collide(car.gameObject, new GameObject("engel"));
		Frames(1);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("gameover_ads"));
		Assert.True(Drew("guiSkin6"));
		Assert.False(Drew("guiSkin1"));
		
		jCar before = car;
		Tap(480, 280);
		Assert.NotSame(before, car);
		Assert.Equal("scene2", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		
		Frames(1);
		Engine.Collide(car.gameObject, new GameObject("engel"));
		Frames(1);
		Tap(480, 380);
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}
	
	/// <summary>
	/// Play.Start clears all prefs, so each call reports only this level's finish. It also keeps
	/// only the prefs that this finish set.
	/// </summary>
	static bool Finishes(string level, Vector3 at) {
		Start(level);
		Frames(1);
		car.transform.position = at;
		Frames(1);
		return PlayerPrefs.GetInt("MissionComplete_E") == 1;
	}
	
	[Fact]
	public void FinishPanelUnlocksTheNextLevelAndLoadsLevels() {
		// scene1's finish lies between z = -410 and z = -400. Finishing sets sahne2, time scale 0
		// and the guiSkin9 panel.
		Assert.False(Finishes("scene1", new Vector3(0, 0.5f, -410)));
		Assert.True(Finishes("scene1", new Vector3(0, 0.5f, -400)));
		Assert.Equal(1, PlayerPrefs.GetInt("sahne2"));
		Assert.True(Drew("guiSkin9"));
		Assert.Equal(0, Time.timeScale);
		Tap(480, 280);
		Assert.Equal("scene2", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("MissionComplete_E"));
		Frames(1);
		Assert.Equal(1, Time.timeScale);
		
		jCar before = car;
		// scene2 finishes at z = -242. Then (480, 380) replays it with a new car, and (480, 470)
		// goes to mainMenu.
		car.transform.position = new Vector3(0, 0.5f, -242);
		Frames(1);
		Tap(480, 380);
		Assert.Equal("scene2", Application.loadedLevelName);
		Assert.NotSame(before, car);
		
		Frames(1);
		car.transform.position = new Vector3(0, 0.5f, -242);
		Frames(1);
		Tap(480, 470);
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}
	
	[Fact]
	public void LevelsWithTheirOwnFinishRules() {
		// scene3 does not finish far ahead on z but does at x = -221. scene8 needs the car at
		// height 229.
		Assert.False(Finishes("scene3", new Vector3(0, 0.5f, 5000)));
		Assert.True(Finishes("scene3", new Vector3(-221, 0.5f, -1000)));
		Assert.Equal(1, PlayerPrefs.GetInt("sahne4"));
		Assert.False(Finishes("scene8", new Vector3(0, 0.5f, 500)));
		Assert.True(Finishes("scene8", new Vector3(0, 229, 500)));
		Assert.Equal(1, PlayerPrefs.GetInt("sahne9"));
		Assert.True(Finishes("scene10", new Vector3(0, 0.5f, 5000)));
		// Finishing scene10 sets no sahne key at all.
		Assert.DoesNotContain(Engine.prefs.Keys, key => key.StartsWith("sahne"));
		// No level follows the last one: its next button loads nothing and the panel stays.
		Tap(480, 280);
		Frames(1);
		Assert.Equal("scene10", Application.loadedLevelName);
		Assert.True(Drew("guiSkin9"));
	}
}
