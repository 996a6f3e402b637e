using UnityEngine;

/// <summary>
/// Deactivates the assigned backdrop and its children on request.
/// </summary>
public class StoreBackground : MonoBehaviour
{
	public GameObject pleaseWaitBackground;
	
	public void HideBackground()
	{
		// Recursively deactivates the backdrop and every child object.
		pleaseWaitBackground.SetActiveRecursively(false);
	}
}
