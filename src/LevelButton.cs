/*
 * Drives one level-select button. SetVisible builds an unlock key from the theme and chapter and
 * compares levelIndex with the saved unlock count. A locked button is disabled and hidden. An
 * unlocked one is enabled, gets its star display created once and shows its stars. Stars use a
 * global level number: levelIndex plus a theme and chapter offset, matching how LevelSelectManager
 * numbers levels. Awake must run first to cache the button and label, and nothing happens while
 * MainMenu.instance is unset.
 */
using UnityEngine;

// Displays number to select level, stars earned in that level, is the level locked or not locked
public class LevelButton : MonoBehaviour {
	public int levelIndex;

	private MainMenuStar s;
	
	private UIButton thisButton;
	private SpriteText levelNumber;
	
	private string unlockPref;
	
	public GameObject chainBreakPrefab;
	
	public LevelSelectManager levelSelectManager;
	
	private void Awake () {
		thisButton = gameObject.GetComponent<UIButton>();
		levelNumber = gameObject.GetComponentInChildren<SpriteText>();
	}
	
	private void LoadStars () {
		GameObject starObject = (GameObject)Object.Instantiate(MainMenu.instance.starsPrefab, gameObject.transform.position, Quaternion.identity);
		starObject.transform.parent = gameObject.transform;
		s = starObject.GetComponent<MainMenuStar>();	
	}
	
	public void SetVisible(){
		if(MainMenu.instance){
			string theme = MainMenu.theme;
			string chapterNum = MainMenu.chapterNumber;
			if (theme == "theme_2") {
				unlockPref = "thm2unlock" + chapterNum;
			}
			else if (theme == "theme_3") {
				unlockPref = "thm3unlock" + chapterNum;
			}
			else if (theme == "theme_4") {
				unlockPref = "thm4unlock" + chapterNum;
			}
			else {
				unlockPref = "thm1unlock" + chapterNum;
			}
			
			if(IsLocked()) {
				thisButton.controlIsEnabled = false;
				levelNumber.Hide(true);
				if (s != null) {
					s.gameObject.SetActiveRecursively(false);
				}
			}
			else {
				thisButton.controlIsEnabled = true;
				levelNumber.Hide(false);
				if(s == null){
					LoadStars();
				}
				
				SetStars();
			}
		}
	}
	
	private bool IsLocked () {
		int levelsUnlocked = SavePlayerData.GetInt(unlockPref);
		// A level is locked only when its index exceeds the count, so with 5 unlocked, index 5
		// stays open and 6 is locked.
		if(levelIndex > levelsUnlocked) {
			return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// An unknown theme counts as offset 0. Example: theme_3 in chapter 2 gives 120 + 240 = 360.
	/// </summary>
	private int GetLevelOffset () {
		int offset = 0;
		string currentTheme = MainMenu.theme;
		if (currentTheme == "theme_2") {
			offset = 60;
		}
		else if (currentTheme == "theme_3"){
			offset = 120;
		}
		else if (currentTheme == "theme_4"){
			offset = 180;
		}
		string currentChapter = PlayerPrefs.GetString("chapter");
		if (currentChapter == "2") {
			offset += 240;
		}
		if (currentChapter == "3") {
			offset += 480;
		}
		
		return offset;
	}
	
	public void SetStars() {
		s.gameObject.SetActiveRecursively(true);
		s.SetStars(levelIndex + GetLevelOffset());
	}
	
	public void Pressed (){
		levelSelectManager.StartLevel(levelIndex);
	}
	
	private static int tapjoyDelayCount = 0;
}
