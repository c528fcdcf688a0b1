using UnityEngine;

public class InteractiveObject : MonoBehaviour {

    public TextMesh textMessage;
    public string text;
    public float timeDelay = 2f;

    // Use this for initialization
    void Start () {
        // Copied once at start; textMessage must be assigned and later changes to text are not
        // shown.
        textMessage.text = text;
	}
	
	// Update is called once per frame
	void Update () {
		  
	}
}
