/*
 * Loads the ExitScene level once timeToPlay seconds, 60 by default, have passed since Start,
 * checked on each physics step.
 */
using UnityEngine;

public class LoseGame : MonoBehaviour {

    public float timeToPlay = 60f;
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
            Application.LoadLevel("ExitScene");
        }
    }
}
