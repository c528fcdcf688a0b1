/*
 * Moves the object along its own local axes while W, A, S or D is held, at speed units per second.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

    public float speed;

    [SerializeField]
    private Animator playerAnimator;


	void Update () {
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * Time.deltaTime * speed, Space.Self);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * Time.deltaTime * speed, Space.Self);
        }
        // Each key is checked separately, so W with D moves diagonally at about 1.41 times speed.
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.back * Time.deltaTime * speed, Space.Self);
        }
    }
}
