/*
 * Lights or dims three star sprites from the saved star count of a level.
 */
using UnityEngine;

public class MainMenuStar : MonoBehaviour
{
	public PackedSprite star1;
	public PackedSprite star2;
	public PackedSprite star3;
	
	public void SetStars(int levelIndex)
	{
		// Each star lights when the count passes its rank: a count of 2 lights stars 1 and 2 and
		// dims star 3.
		int starCount = SavePlayerData.GetInt("lvstars" + levelIndex);
		if(starCount > 2)
		{
			star3.PlayAnim("star");
		}
		else
		{
			star3.PlayAnim("nostar");
		}
		
		if(starCount > 1)
		{
			star2.PlayAnim("star");
		}
		else
		{
			star2.PlayAnim("nostar");
		}
		
		if(starCount > 0)
		{
			star1.PlayAnim("star");
		}
		else
		{
			star1.PlayAnim("nostar");
		}
	}
}
