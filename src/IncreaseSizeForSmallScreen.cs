/*
 * On small screens, grows the sibling UIButton by 1.15 in Awake, so 100 by 40 becomes 115 by 46.
 */
using UnityEngine;

public class IncreaseSizeForSmallScreen : MonoBehaviour {
	private float sizeIncrease = 1.15f;
	
	void Awake () {
		if (App.IsSmallScreen()) {
			UIButton thisButton = gameObject.GetComponent<UIButton>();
			thisButton.SetSize(thisButton.width * sizeIncrease, thisButton.height * sizeIncrease);
		}
	}
}
