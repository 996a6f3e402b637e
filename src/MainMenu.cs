/*
 * Drives the main menu scene. It switches between the main, theme, level-select and store panels,
 * records the current screen in menuState for the Escape key, and keeps the chosen theme, chapter
 * and level page in PlayerPrefs. Awake reads a fromGame flag left by another scene to decide which
 * screen to open, then clears it. Theme buttons store the chapter, pick the saved page through
 * SetPanel, then call a SetTheme method, which chooses a leaderboard and shows that page through
 * SetLevelSelectMenu. The arrow handlers step between three level pages and save the page per
 * theme and chapter.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Values for menuState. Update maps Escape to an earlier screen for the first three; the store
	/// has no case, so Escape does nothing there.
	/// </summary>
	private const int MENU_MAIN = 0, MENU_THEME = 1, MENU_LEVEL_SELECT = 2, MENU_STORE = 3;
	/// <summary>
	/// Only the first MainMenu to wake is stored; later ones leave it unchanged.
	/// </summary>
	public static MainMenu instance;
	
	public GameObject levelSelectPanel;
	public GameObject themeSelectPanel;
	public GameObject mainPanel;
	public GameObject storePanel;
	public GameObject panelLevels1;
	public GameObject panelLevels2;
	public GameObject panelLevels3;
	/// <summary>
	/// The level page now shown, one of panelLevels1 to 3. It is set only by SetCurrenPanel and
	/// must be set before SetLevelSelectMenu, the arrow handlers or SetCurrentLSMVisible run.
	/// </summary>
	private GameObject panelCurrentLevel;
	public GameObject starsPrefab;
	public GameObject levelSelectRight;
	public GameObject levelSelectLeft;
	public Color defaultTint = new Color(0.5f, 0.1f, 0.1f);
	public Color greenTint = new Color(0.1f, 0.5f, 0.1f);
	public Color blueTint = new Color(0.1f, 0.1f, 0.5f);
	public Color theme3Tint = Color.yellow;
	public Color theme4Tint = Color.cyan;
	private float tintChangeTime = 0.3f;
	public GameObject themeBackground;
	public GameObject buttonPressSound;
	
	public UIStateToggleBtn soundSetting;
	
	/// <summary>
	/// Page indicators indexed 0 to 2 for the three level pages; SetCurrenPanel needs at least
	/// three entries.
	/// </summary>
	public PackedSprite[] pageDisplay;
	
	private int menuState;
	/// <summary>
	/// Static, so the values outlive this object. theme holds values such as theme_1; chapterNumber
	/// is empty for the first chapter, or 2 or 3.
	/// </summary>
	public static string theme = "";
	public static string chapterNumber = "";
	
	private void Awake()
	{
		if(!instance)
			instance = this;
		
		// A missing key reads as an empty string, so a first run falls back to theme_1 and saves
		// it.
		theme = PlayerPrefs.GetString("theme");
		if(theme == null || theme == "")
		{
			theme = "theme_1";
			PlayerPrefs.SetString("theme", theme);
		}
		
		themeBackground.transform.position = Vector3.zero;
		
		DeactivateAllPanels();
		
		// Set by another scene: 1 opens level select, 2 theme select, 3 the store, anything else
		// the main menu. Each handled case resets it to 0, so the next load opens the main menu.
		int fromGame = PlayerPrefs.GetInt("fromGame");
		if(fromGame == 1) // go to level select
		{
			menuState = MENU_LEVEL_SELECT;
			themeBackground.active = true;
			PlayerPrefs.SetInt("fromGame", 0);
			
			levelSelectPanel.transform.position = Vector3.zero;
			levelSelectPanel.SetActiveRecursively(true);
			
			// Picks the page holding the level, twenty levels per page after reducing modulo 60:
			// 45 gives page 3, 25 gives page 2 and 7 gives page 1.
			int levelNum = PlayerPrefs.GetInt("ltli") % 60;
			if(levelNum >= 40)
			{
				SetCurrenPanel(3);
			}
			else
			if(levelNum >= 20)
			{
				SetCurrenPanel(2);
			}
			else
			{
				SetCurrenPanel(1);
			}
			
			// The page has to be chosen first, because each SetTheme method ends in
			// SetLevelSelectMenu, which activates panelCurrentLevel. A theme string matching none
			// of the four makes no call.
			if(theme == "theme_1")
			{
				SetTheme1();
			}
			else
			if(theme == "theme_2")
			{
				SetTheme2();
			}
			else
			if(theme == "theme_3")
			{
				SetTheme3();
			}
			else
			if(theme == "theme_4")
			{
				SetTheme4();
			}
		}
		else
		if(fromGame == 2) // go to theme select
		{
			menuState = MENU_THEME;
			DisplayThemeSelect();
			PlayerPrefs.SetInt("fromGame", 0);
		}
		else
		if(fromGame == 3) // go to store select
		{
			// ShowStore sets menuState itself.
			ShowStore();
			
			PlayerPrefs.SetInt("fromGame", 0);
		}
		else
		{
			menuState = MENU_MAIN;
			// Preselects page 1. A tint time of zero applies the colour at once.
			SetCurrenPanel(1);
			
			iTween.ColorTo(themeBackground.gameObject, defaultTint, 0f);
			mainPanel.SetActiveRecursively(true);
		}
	}
	
	IEnumerator Start()
	{
			// Resets the time scale, so tweens and the scaled WaitForSeconds below run at normal
			// speed whatever an earlier scene left.
			Time.timeScale = 1f;
			
			// Flips the toggle when music is saved as off, so the button matches the stored
			// setting.
			if(!SoundManager.GetMusic())
			{
				soundSetting.ToggleState();
			}
	
			SoundManager.PlayMusic(gameObject);
			
			AdController.ShowAd();
			
			UIManager.instance.UnlockInput();
			
			yield return new WaitForSeconds(1.0f);
	}
	
	void OnApplicationPause(bool pause)
	{
		// resume app
		if(!pause)
		{
			// update offer wall taps
			TapjoyAndroid.getTapPoints();
			
			// update ad
			AdController.ShowAd();
		}
	}
	
	private void DeactivateAllPanels()
	{
		levelSelectPanel.SetActiveRecursively(false);
		themeSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
		
		panelLevels1.SetActiveRecursively(false);
		panelLevels2.SetActiveRecursively(false);
		panelLevels3.SetActiveRecursively(false);
		
		// The store panel may be unassigned, so it is the only panel checked for null here.
		if(storePanel != null)
		{
			storePanel.SetActiveRecursively(false);
		}
		
		themeBackground.active = false;
	}
	
	public void ShowThemeSelect()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		DisplayThemeSelect();
	}
	
	/// <summary>
	/// Shows theme select and the stored chapter. An empty chapter or "1" selects chapter 1;
	/// otherwise the string is parsed, so "3" selects chapter 3 and a non-numeric value makes
	/// int.Parse throw.
	/// </summary>
	private void DisplayThemeSelect()
	{
		menuState = MENU_THEME;
		
		themeBackground.active = true;
		themeSelectPanel.transform.position = Vector3.zero;
		themeSelectPanel.SetActiveRecursively(true);
		
		levelSelectPanel.SetActiveRecursively(false);
		mainPanel.SetActiveRecursively(false);
				
		chapterNumber = PlayerPrefs.GetString("chapter");
		int chNumInt = 1;
		if(chapterNumber != "" && chapterNumber != "1")
		{
			chNumInt = int.Parse(chapterNumber);
		}		
		ChapterSelectControl.instance.SetActiveChapter(chNumInt);

		iTween.ColorTo(themeBackground.gameObject, defaultTint, tintChangeTime);
	}
	
	public void BackButtonFromStore()
	{
		// update ad
		AdController.ShowAd();
		
		ShowMainMenu();
	}
	
	public void ShowMainMenu()
	{
		menuState = MENU_MAIN;
		SoundManager.PlaySoundFX(buttonPressSound);
		
		themeBackground.active = false;

		themeSelectPanel.SetActiveRecursively(false);
		if(storePanel != null)
		{
			storePanel.SetActiveRecursively(false);
		}
		mainPanel.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// Unlike DeactivateAllPanels and ShowMainMenu, this assumes storePanel is assigned and carries
	/// a StoreBackground component.
	/// </summary>
	public void ShowStore()
	{
		menuState = MENU_STORE;
		
		SoundManager.PlaySoundFX(buttonPressSound);
		storePanel.SetActiveRecursively(true);
		storePanel.transform.position = Vector3.zero;
		storePanel.GetComponent<StoreBackground>().HideBackground();
		themeBackground.active = true;
		themeSelectPanel.transform.position = Vector3.zero;
		mainPanel.SetActiveRecursively(false);
		themeSelectPanel.SetActiveRecursively(false);
		iTween.ColorTo(themeBackground.gameObject, defaultTint, tintChangeTime);
	}
	
	/// <summary>
	/// All twelve theme and chapter handlers keep this order. The chapter is written to PlayerPrefs
	/// first, since the SetTheme method reads it back to choose the leaderboard; then the saved
	/// page is restored; then the theme is switched.
	/// </summary>
	public void SetTheme1AndPanel()
	{
		chapterNumber = "";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_1"));
		SetTheme1();
	}
	
	public void SetTheme1Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		// The page key is thmpanel plus theme plus chapter, so "thmpaneltheme_1" + "2" gives
		// thmpaneltheme_12, the key the arrow handlers write. An unset key reads as 0 and opens
		// page 1.
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_1" + chapterNumber));
		SetTheme1();
	}

	public void SetTheme1Chapter3AndPanel()
	{
		chapterNumber = "3";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_1" + chapterNumber));
		SetTheme1();
	}

	public void SetTheme2AndPanel()
	{
		chapterNumber = "";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_2"));
		SetTheme2();
	}
	
	public void SetTheme2Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_2" + chapterNumber));
		SetTheme2();
	}
	
	public void SetTheme2Chapter3AndPanel()
	{
		chapterNumber = "3";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_2" + chapterNumber));
		SetTheme2();
	}

	public void SetTheme3AndPanel()
	{
		chapterNumber = "";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_3"));
		SetTheme3();
	}
	
	public void SetTheme3Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_3" + chapterNumber));
		SetTheme3();
	}
	
	public void SetTheme3Chapter3AndPanel()
	{
		chapterNumber = "3";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_3" + chapterNumber));
		SetTheme3();
	}

	public void SetTheme4AndPanel()
	{
		chapterNumber = "";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_4"));
		SetTheme4();
	}
	
	public void SetTheme4Chapter2AndPanel()
	{
		chapterNumber = "2";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_4" + chapterNumber));
		SetTheme4();
	}
	
	public void SetTheme4Chapter3AndPanel()
	{
		chapterNumber = "3";
		PlayerPrefs.SetString("chapter", chapterNumber);
		
		SoundManager.PlaySoundFX(buttonPressSound);
		SetPanel(PlayerPrefs.GetInt("thmpaneltheme_4" + chapterNumber));
		SetTheme4();
	}

	/// <summary>
	/// Any value other than 2 or 3, including 0 from an unsaved key, gives page 1.
	/// </summary>
	private void SetPanel(int p)
	{
		if(p == 3)
		{
			SetCurrenPanel(3);
		}
		else
		if(p == 2)
		{
			SetCurrenPanel(2);
		}
		else
		{
			SetCurrenPanel(1);
		}
	}
	
	/// <summary>
	/// Saves the theme and tints the background, then stores the leaderboard ID for the chapter in
	/// PlayerPrefs (the first ID for an empty or unknown chapter) and shows level select. SetTheme2
	/// to SetTheme4 differ only in tint and IDs.
	/// </summary>
	public void SetTheme1()
	{
		theme = "theme_1";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, greenTint, tintChangeTime);
		
		// set leaderboard to use
		string chNum = PlayerPrefs.GetString("chapter");
		string gcl = "655584";
		if(chNum == "2")
		{
			gcl = "655624";
		}
		
		if(chNum == "3")
		{
			gcl = "938426";
		}
		
		PlayerPrefs.SetString("gcleaderboard", gcl);
		
		SetLevelSelectMenu();
	}
	
	public void SetTheme2()
	{
		theme = "theme_2";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, blueTint, tintChangeTime);
		
		// set leaderboard to use
		string gcl = "655594";
			
		string chNum = PlayerPrefs.GetString("chapter");
		if(chNum == "2")
		{
			gcl = "666646";
		}
		
		if(chNum == "3")
		{
			gcl = "938436";
		}
	
		PlayerPrefs.SetString("gcleaderboard", gcl);
		
		SetLevelSelectMenu();
	}
	
	public void SetTheme3()
	{
		theme = "theme_3";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, theme3Tint, tintChangeTime);
		
		// set leaderboard to use
		string chNum = PlayerPrefs.GetString("chapter");
		string gcl = "655604";
		if(chNum == "2")
		{
			gcl = "695856";
		}
		
		if(chNum == "3")
		{
			gcl = "938456";
		}
						
		PlayerPrefs.SetString("gcleaderboard", gcl);
		
		SetLevelSelectMenu();
	}
	
	public void SetTheme4()
	{
		theme = "theme_4";
		PlayerPrefs.SetString("theme", theme);
		iTween.ColorTo(themeBackground.gameObject, theme4Tint, tintChangeTime);
		
		// set leaderboard to use
		string chNum = PlayerPrefs.GetString("chapter");
		string gcl = "655614";
		if(chNum == "2")
		{
			gcl = "715627";
		}
		
		if(chNum == "3")
		{
			gcl = "938466";
		}
		
		PlayerPrefs.SetString("gcleaderboard", gcl);
		
		SetLevelSelectMenu();
	}
	
	/// <summary>
	/// Moves all three pages to the origin and hides them, then shows only panelCurrentLevel, so
	/// SetCurrenPanel must have chosen it beforehand.
	/// </summary>
	private void SetLevelSelectMenu()
	{
		menuState = MENU_LEVEL_SELECT;
		
		levelSelectPanel.transform.position = Vector3.zero;
		themeSelectPanel.SetActiveRecursively(false);
		levelSelectPanel.SetActiveRecursively(true);
		
		panelLevels1.transform.position = Vector3.zero;
		panelLevels1.SetActiveRecursively(false);
		
		panelLevels2.transform.position = Vector3.zero;
		panelLevels2.SetActiveRecursively(false);
		
		panelLevels3.transform.position = Vector3.zero;
		panelLevels3.SetActiveRecursively(false);
		
		panelCurrentLevel.SetActiveRecursively(true);
		LevelSelectManager lsm = panelCurrentLevel.GetComponent<LevelSelectManager>();
		lsm.SetVisible();
		
		// Both arrows start visible; the left one hides on the first page and the right one on the
		// last.
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		
		if(panelCurrentLevel == panelLevels1)
		{
			levelSelectLeft.active = false;
		}
		else
		if(panelCurrentLevel == panelLevels3)
		{
			levelSelectRight.active = false;
		}
	}
	
	/// <summary>
	/// Advances one page, or stays on page 3 when already there, and saves it under the key the
	/// theme handlers read. For example, theme_2 with an empty chapter moving from page 1 writes
	/// thmpaneltheme_2 = 2.
	/// </summary>
	public void SetNextLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		
		
		// The old page is hidden before panelCurrentLevel changes, and the new one is shown after.
		panelCurrentLevel.SetActiveRecursively(false);
		
		int pnlInt = 1;
		
		if(panelCurrentLevel == panelLevels1)
		{
			SetCurrenPanel(2);
			pnlInt = 2;
		}
		else
		if(panelCurrentLevel == panelLevels2)
		{
			SetCurrenPanel(3);
			pnlInt = 3;
		}
		else
		{
			pnlInt = 3;
		}
		
		panelCurrentLevel.SetActiveRecursively(true);
		LevelSelectManager lsm = panelCurrentLevel.GetComponent<LevelSelectManager>();
		lsm.SetVisible();
		string theChapter = PlayerPrefs.GetString("chapter");
		PlayerPrefs.SetInt("thmpanel" + theme + theChapter, pnlInt);
		
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if(panelCurrentLevel == panelLevels3)
		{
			levelSelectRight.active = false;
		}
	}
	
	/// <summary>
	/// Steps back one page, or stays on page 1, and saves the page the same way SetNextLevelPanel
	/// does.
	/// </summary>
	public void SetPreviousLevelPanel()
	{
		SoundManager.PlaySoundFX(buttonPressSound);

		
		panelCurrentLevel.SetActiveRecursively(false);

		int pnlInt = 1;		
		
		if(panelCurrentLevel == panelLevels3)
		{
			SetCurrenPanel(2);
			pnlInt = 2;
		}
		else
		if(panelCurrentLevel == panelLevels2)
		{
			pnlInt = 1;
			SetCurrenPanel(1);
		}
		else
		{
			pnlInt = 1;
		}
		
		panelCurrentLevel.SetActiveRecursively(true);
		LevelSelectManager lsm = panelCurrentLevel.GetComponent<LevelSelectManager>();
		lsm.SetVisible();
		string theChapter = PlayerPrefs.GetString("chapter");
		PlayerPrefs.SetInt("thmpanel" + theme + theChapter, pnlInt);
		
		levelSelectLeft.active = true;
		levelSelectRight.active = true;
		if(panelCurrentLevel == panelLevels1)
		{
			levelSelectLeft.active = false;
		}
	}
	
	/// <summary>
	/// One toggle drives music and sound effects together. State 0 turns both on and starts music;
	/// any other state stops music and turns both off.
	/// </summary>
	public void UpdateSoundSetting()
	{
		if(soundSetting.StateNum == 0)
		{
			SoundManager.SetMusic(true);
			SoundManager.PlayMusic(gameObject);
			SoundManager.SetSoundFX(true);
		}
		else
		{
			SoundManager.StopMusic(gameObject);
			SoundManager.SetMusic(false);
			SoundManager.SetSoundFX(false);
		}
		SoundManager.PlaySoundFX(buttonPressSound);
	}
	
	/// <summary>
	/// Sets every indicator to off, then marks one as current and sets panelCurrentLevel; any
	/// number other than 2 or 3 selects page 1. It changes which page is current, not which is
	/// active.
	/// </summary>
	private void SetCurrenPanel(int panelNumber)
	{
		for(int i = 0; i < pageDisplay.Length; i++)
		{
			pageDisplay[i].PlayAnim("off");
		}
		
		if(panelNumber == 3)
		{
			panelCurrentLevel = panelLevels3;
			pageDisplay[2].PlayAnim("current");
		}
		else
		if(panelNumber == 2)
		{
			panelCurrentLevel = panelLevels2;
			pageDisplay[1].PlayAnim("current");
		}
		else
		{
			panelCurrentLevel = panelLevels1;
			pageDisplay[0].PlayAnim("current");
		}
	}
	
	/// <summary>
	/// This and the link and service buttons below each play the button sound, then open an
	/// external page or a service view.
	/// </summary>
	public void ShowMoreGames()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		AdController.HideAd();
		Application.OpenURL("http://market.android.com/developer?pub=ExampleStudio");
	}
	
	public void GameCenter()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		GRGameCenter.ShowLeaderboard();
	}
	
	public void ShowTwitter()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("http://twitter.com/#!/examplestudio");
	}
	
	public void ShowFacebook()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("http://www.facebook.com/ExampleStudio");
	}
	
	public void OpenFeint()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		OpenFeintController.ViewDashboard();
	}
	
	public void GetDeluxeVersion()
	{
		SoundManager.PlaySoundFX(buttonPressSound);
		Application.OpenURL("http://itunes.apple.com/us/app/stupid-zombies/idAPP_STORE_ID?mt=8");

	}
	
	/// <summary>
	/// Needs panelCurrentLevel. Awake's fromGame 2 and 3 paths do not set it until a page is
	/// chosen.
	/// </summary>
	public void SetCurrentLSMVisible()
	{
		LevelSelectManager lsm = panelCurrentLevel.GetComponent<LevelSelectManager>();
		lsm.SetVisible();
	}
	
	void Update ()
	{
		// detect if someone pressed back
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape works as a back button: theme select goes to the main menu and level select
			// to theme select. On the main menu nothing is handled here.
			switch(menuState)
			{
				case MENU_MAIN:
					// do nothing, allow default behavior (close app)
					break;
				case MENU_THEME:
					// go to main menu
					ShowMainMenu();
					break;
				case MENU_LEVEL_SELECT:
					// go to theme select
					ShowThemeSelect();
					break;
			}
		}
	}
}
