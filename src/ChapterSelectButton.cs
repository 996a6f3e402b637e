/*
 * Raises the button one local unit when selected and lowers it back otherwise; the rest position
 * is captured from wherever it sits on the first SetSelected call.
 */
using UnityEngine;

public class ChapterSelectButton : MonoBehaviour {
	private Vector3 unselectedPosition;
	private Vector3 selectedPosition;
	private bool positionsSet;
	
	private void SetPositions () {
		unselectedPosition = transform.localPosition;
		selectedPosition = new Vector3(unselectedPosition.x , unselectedPosition.y + 1, unselectedPosition.z);
		positionsSet = true;
	}
	
	public void SetSelected (bool selected) {
		if (!positionsSet) SetPositions();
		transform.localPosition = selected ? selectedPosition : unselectedPosition;
	}
}
