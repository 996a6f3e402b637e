/*
 * Labels and locks a theme button for one chapter. Awake maps the theme name to save keys of the
 * form tNtotal and tNstars plus the chapter, writes the star requirement to PlayerPrefs as
 * tNneeded plus the chapter, and shows totals. On Start and on each enable, SetThemeButton checks
 * whether the stars earned in all four themes of the chapter reach starUnlockCount. If not, it
 * disables the button and shows the requirement instead of the totals.
 */
using UnityEngine;

public class ThemeButton : MonoBehaviour
{
	public string themeName = "theme_1";
	public string chapterString = "";
	
	public SpriteText totalScore;
	public SpriteText totalStars;
	public ThemeStarPosition star;
	public int starUnlockCount;
	
	private string themeScoreID;
	private string themeStarsID;
	
	private UIButton thisButton;
	
	private int totalStarCount;
	
	
	// Use this for initialization
	void Awake ()
	{
		thisButton = gameObject.GetComponent<UIButton>();
		// A theme name matching none of the four leaves both keys null.
		if(themeName == "theme_2")
		{
			themeScoreID = "t2total" + chapterString;
			themeStarsID = "t2stars" + chapterString;
			PlayerPrefs.SetInt("t2needed" + chapterString, starUnlockCount);
		}
		else
		if(themeName == "theme_3")
		{
			themeScoreID = "t3total" + chapterString;
			themeStarsID = "t3stars" + chapterString;
			PlayerPrefs.SetInt("t3needed" + chapterString, starUnlockCount);
		}
		else
		if(themeName == "theme_4")
		{
			themeScoreID = "t4total" + chapterString;
			themeStarsID = "t4stars" + chapterString;
			PlayerPrefs.SetInt("t4needed" + chapterString, starUnlockCount);
		}
		else
		if(themeName == "theme_1")
		{
			PlayerPrefs.SetInt("t1needed" + chapterString, starUnlockCount);
			themeScoreID = "t1total" + chapterString;
			themeStarsID = "t1stars" + chapterString;
		}

		SetTotalText();
	}
	
	void Start()
	{
		SetThemeButton();
	}
	
	void OnEnable()
	{
		SetThemeButton();
	}
	
	public void SetThemeButton()
	{
		// The sum covers every theme of this chapter. For example, 50 + 30 + 0 + 0 = 80 against a
		// starUnlockCount of 100 keeps the button locked and shows "100" and "to unlock".
		totalStarCount = 
			SavePlayerData.GetInt("t1stars" + chapterString) +
			SavePlayerData.GetInt("t2stars" + chapterString) + 
			SavePlayerData.GetInt("t3stars" + chapterString) + 
			SavePlayerData.GetInt("t4stars" + chapterString);
		
		if(totalStarCount < starUnlockCount)
		{
			thisButton.controlIsEnabled = false;
			totalScore.Text = starUnlockCount.ToString();
			totalStars.Text = "to unlock";
			// The star moves beside the number it accompanies, here the requirement.
			star.numbers = totalScore;
			star.SetStarPosition();
		}
		else
		{
			SetTotalText();
		}
	}
	
	private void SetTotalText()
	{
		totalScore.Text = 
			SavePlayerData.GetInt(themeScoreID).ToString();
		
		// The denominator is fixed at 180, whatever the saved count.
		totalStars.Text = SavePlayerData.GetInt(themeStarsID) + "/180";
		
		star.numbers = totalStars;
		star.SetStarPosition();
	}
}
