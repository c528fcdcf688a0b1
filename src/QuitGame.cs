/*
 * Quits the application when a mouse click on this object's collider is released.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour {
	
	
	private void OnMouseUp(){
		Application.Quit();
	}
	
	
}
