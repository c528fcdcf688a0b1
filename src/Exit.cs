/*
 * Quits the application once timeToPlay seconds have passed since Start, checking on every physics
 * step.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

    public float timeToPlay = 7f;
    private float startTime;

	// Use this for initialization
	void Start () {
        startTime = Time.time;
	}

    void FixedUpdate()
    {
        if (Time.time - startTime < timeToPlay)
        {

        }
        else
        {
            Application.Quit();
        }
    }
}
