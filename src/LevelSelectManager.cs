/*
 * Wires every child UIButton to call Pressed on its LevelButton, which calls back into StartLevel.
 * StartLevel adds a theme offset (60, 120 or 180) and a chapter offset (240 or 480) to the index.
 * It saves the level name and number, then runs a coroutine that stops music, shows a loading
 * screen, locks input and loads the scene.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

public class LevelSelectManager : MonoBehaviour {	
	private UIButton[] uiButtons;
	public GameObject chainBreakPrefab;
	
	public void Awake () {
		uiButtons = gameObject.GetComponentsInChildren<UIButton>();
		foreach(UIButton uib in uiButtons) {
			// Every child UIButton must carry a LevelButton, since lb is used without a check.
			LevelButton lb = uib.gameObject.GetComponent<LevelButton>();
			uib.scriptWithMethodToInvoke = lb;
			uib.methodToInvoke = "Pressed";
			lb.levelSelectManager = this;
			lb.chainBreakPrefab = chainBreakPrefab;
		}
		
		// sort buttons by their names
		uiButtons = uiButtons.OrderBy(s => s.gameObject.name).ToArray();
	}
	
	public void StartLevel (int levelIndex) {
		string theme = PlayerPrefs.GetString("theme");
		string chapterText = PlayerPrefs.GetString("chapter");
		int offset = 0;
		
		if (theme == "theme_2") {
			offset = 60;
		}
		else if (theme == "theme_3"){
			offset = 120;
		}
		else if (theme == "theme_4"){
			offset = 180;
		}
		
		if (chapterText == "2") {
			offset += 240;
		}
		if (chapterText == "3") {
			offset += 480;
		}
		
		// Example: theme_2, chapter 3, index 4 gives 4 + 60 + 480 = 544.
		string levelToLoad = LevelOrder.SetCurrentIndex(levelIndex + offset);
		PlayerPrefs.SetString ("ltl", levelToLoad);
		PlayerPrefs.SetInt ("ltli", levelIndex + offset);
		
		StartCoroutine (DoLoadLevel ());
	}
	
	public void SetVisible () {
		foreach(UIButton uib in uiButtons) {
			LevelButton lb = uib.gameObject.GetComponent<LevelButton>();
			lb.SetVisible();
		}
	}
	
	private IEnumerator DoLoadLevel ()
	{
		// Hide sound
		SoundManager.StopMusic(MainMenu.instance.gameObject);
	
		// Show loading screen
		Object loading = Resources.Load("Loading");
		Instantiate (loading);
		
		// Lock UI
		UIManager.instance.LockInput();
	
		yield return 0; // Let the renderer render current state before loading.
		
		if (App.IsSmallScreen()) {
			Application.LoadLevel("LevelSceneSmall");
		}
		else {
			Application.LoadLevel("LevelScene");
		}
	}
}
