/*
 * Destroys its own game object as soon as Start runs.
 */
using UnityEngine; 

public class GameCenterButton : MonoBehaviour  {
	void Start (){
		Destroy(gameObject);
	}
}
