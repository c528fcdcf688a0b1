/*
 * Loads MainScene when a mouse press begun on this object's collider is released.
 */
using UnityEngine;

public class PlayGame : MonoBehaviour {

    void OnMouseUp()
    {
        Application.LoadLevel("MainScene");
    }
}
