using UnityEngine;

public class Projectile : MonoBehaviour
{
    float timeAlive = 0;

    [SerializeField]
    float destroyProjectileTime = 5f;

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {

        // Uses scaled time, so projectiles never expire while Time.timeScale is zero.
        timeAlive += Time.deltaTime;

        if (timeAlive > destroyProjectileTime)
        {
            Destroy(gameObject);
        }
    }
}
