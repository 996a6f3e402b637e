/*
 * Places the star sprite to the left of its text, on OnEnable and when called.
 */
using UnityEngine;

public class ThemeStarPosition : MonoBehaviour
{
	public SpriteText numbers;
	public PackedSprite sprite;
	
	// Use this for initialization
	void OnEnable ()
	{
		SetStarPosition();
	}
	
	public void SetStarPosition()
	{
		Vector3 pos = numbers.transform.position;
		// Shifts left by half the text width plus half the sprite width from the text's position.
		pos.x -= numbers.totalWidth / 2f + (sprite.width / 2f);
		sprite.transform.position = pos;
	}
}
