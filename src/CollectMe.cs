/*
 * Slows the attached Movement on each hit with a Collectable-tagged object, then destroys that
 * object.
 */
using UnityEngine;

[RequireComponent(typeof(Movement))]
public class CollectMe : MonoBehaviour {

    public float changeSpeed;
    private Movement newMove;
	// Use this for initialization
	void Start () {
        newMove = GetComponent<Movement>();
        
	}

    void OnCollisionEnter (Collision coin)
    {
        if(coin.gameObject.tag == "Collectable")
        {
            // With speed 10 and changeSpeed 2, one pickup leaves speed 8.
            newMove.speed -= changeSpeed;
            Debug.Log(newMove.speed);
            Destroy(coin.gameObject);
        }
    }
}
