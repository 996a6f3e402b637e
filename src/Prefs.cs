/*
 * Holds the game's fixed strings and numbers so other code can refer to one name instead of
 * repeating literals. These include text keys under which progress and settings are saved, product
 * codes for airstrike packs, the store verification key parts, theme names, leaderboard
 * identifiers and point values per hit. Every member is a compile-time constant, so there is no
 * state and no order of calls.
 */
using UnityEngine;

/// <summary>
/// Because every member is const, its value is copied into calling code when that code compiles.
/// Changing a key string changes where data is saved, and data saved under the old key is no longer
/// read through it.
/// </summary>
public class Prefs {
	public const string AIRSTRIKE_COUNT = "air"; //int
	
	//in-app purchase and public keys
	public const string IAP_5AIRSTRIKES = "stupidzombies.5airstrikes3";
	public const string IAP_10AIRSTRIKES = "stupidzombies.10airstrikes2";
	public const string IAP_50AIRSTRIKES = "stupidzombies.50airstrikes3";
	public const string IAP_100AIRSTRIKES = "stupidzombies.100airstrikes2";
	/// <summary>
	/// The verification key is split across five constants numbered one to five, kept in that
	/// order.
	/// </summary>
	public const string IAP_PUBLIC_KEY1 = "YOUR_IAP_PUBLIC_KEY_PART1";
	public const string IAP_PUBLIC_KEY2 = "YOUR_IAP_PUBLIC_KEY_PART2";
	public const string IAP_PUBLIC_KEY3 = "YOUR_IAP_PUBLIC_KEY_PART3";
	public const string IAP_PUBLIC_KEY4 = "YOUR_IAP_PUBLIC_KEY_PART4";
	public const string IAP_PUBLIC_KEY5 = "YOUR_IAP_PUBLIC_KEY_PART5";

	/// <summary>
	/// The trailing comments give the type of value kept under each key, and every reader and
	/// writer of a key must agree on it.
	/// </summary>
	public const string LEVEL_TO_LOAD = "ltl"; //string
	public const string LEVEL_TO_LOAD_INDEX = "ltli"; //int
	public const string THEME_TO_LOAD = "theme";//string
	public const string CHAPTER_NUMBER = "chapter"; //int
	public const string FROM_GAME = "fromGame"; //booltype
	
	//saved levels scores and shots
	public const string LEVEL_SCORE = "score"; //int
	public const string LEVEL_SHOT_COUNT = "shots"; //int
	public const string LEVEL_STAR_COUNT = "lvstars"; //int
	
	/// <summary>
	/// Each theme has four parallel keys, numbered 1 to 4: levels unlocked, total score, total
	/// stars and stars needed. Adding a theme needs one key of each kind.
	/// </summary>
	public const string THEME1_LEVELS_UNLOCKED = "thm1unlock"; //int
	public const string THEME2_LEVELS_UNLOCKED = "thm2unlock"; //int
	public const string THEME3_LEVELS_UNLOCKED = "thm3unlock"; //int
	public const string THEME4_LEVELS_UNLOCKED = "thm4unlock"; //int
	
	public const string THEME1_TOTAL_SCORE = "t1total";//int
	public const string THEME2_TOTAL_SCORE = "t2total";//int
	public const string THEME3_TOTAL_SCORE = "t3total";//int
	public const string THEME4_TOTAL_SCORE = "t4total";//int
	
	public const string THEME1_TOTAL_STARS = "t1stars";//int
	public const string THEME2_TOTAL_STARS = "t2stars";//int
	public const string THEME3_TOTAL_STARS = "t3stars";//int
	public const string THEME4_TOTAL_STARS = "t4stars";//int
	
	public const string THEME_PANEL = "thmpanel"; //int
	
	public const string THEME1_STARS_NEED = "t1needed"; //int
	public const string THEME2_STARS_NEED = "t2needed"; //int
	public const string THEME3_STARS_NEED = "t3needed"; //int
	public const string THEME4_STARS_NEED = "t4needed"; //int
	
	/// <summary>
	/// A headshot scores 2000, twice a plain hit's 1000, and an object hit falls between them at
	/// 1500. So two headshots give 4000, while two plain hits give 2000.
	/// </summary>
	public const int SCORE_ZOMBIE = 1000;
	public const int SCORE_ZOMBIE_HEADSHOT = 2000;
	public const int SCORE_ZOMBIE_OBJECTHIT = 1500;
	public const int SCORE_EXTRA_BULLET = 3000;
	public const int SCORE_CRATE = 250;
	
	public const string THEME1_NAME = "theme_1";
	public const string THEME2_NAME = "theme_2";
	public const string THEME3_NAME = "theme_3";
	public const string THEME4_NAME = "theme_4";
	
	public const string GAMECENTER_LEADERBOARD = "gcleaderboard"; //key that holds the leaderboard last used
	/// <summary>
	/// There is one identifier per theme for the first chapter, then per theme for chapters two and
	/// three, plus one overall board, thirteen in all.
	/// </summary>
	public const string THEME1_GAMECENTER_LEADERBOARD = "655584";
	public const string THEME2_GAMECENTER_LEADERBOARD = "655594";
	public const string THEME3_GAMECENTER_LEADERBOARD = "655604";
	public const string THEME4_GAMECENTER_LEADERBOARD = "655614";
	public const string THEME1_CH2_GAMECENTER_LEADERBOARD = "655624";
	public const string THEME2_CH2_GAMECENTER_LEADERBOARD = "666646";
	public const string THEME3_CH2_GAMECENTER_LEADERBOARD = "695856";
	public const string THEME4_CH2_GAMECENTER_LEADERBOARD = "715627";
	public const string THEME1_CH3_GAMECENTER_LEADERBOARD = "938426";
	public const string THEME2_CH3_GAMECENTER_LEADERBOARD = "938436";
	public const string THEME3_CH3_GAMECENTER_LEADERBOARD = "938456";
	public const string THEME4_CH3_GAMECENTER_LEADERBOARD = "938466";
	public const string TOTAL_GAMECENTER_LEADERBOARD = "656856"; 
	
	
	//AppLeads app registration counter
	public const string APPLEADS_REGISTER_COUNTER = "appleadsRegCount";
	
	//AppLeads advertisements counter 
	public const string APPLEADS_AD_COUNTER = "appleadsAdCount";
}
