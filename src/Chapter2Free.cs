/*
 * Deactivates this object and its children when the saved chapter is "2".
 */
using UnityEngine;

public class Chapter2Free : MonoBehaviour {
	void OnEnable () {
		string chapterText = PlayerPrefs.GetString("chapter");
		if (chapterText == "2") {
			gameObject.SetActiveRecursively(false);	
		}
	}
}
