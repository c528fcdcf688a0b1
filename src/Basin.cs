/*
 * Watches this object's position each frame. Once it is inside the x1–x2 band with z above z1, it
 * deactivates every enemy in the spawn manager's Enemies list and sets timer. While timer is set
 * the zone check is skipped. When animOver becomes true, the enemies are reactivated and both
 * flags reset; animOver is public and is not set inside this class.
 */
using UnityEngine;

public class Basin : MonoBehaviour {

    private float startTime;
    private EnemySpawnManager ESM;

    public float x1;
    public float x2;
    public float z1;
    public float z2;
    public bool timer;
    public bool animOver;

	// Use this for initialization
	void Start () {
        // Needs an object tagged EnemySpawnManager in the scene; its Enemies list is shared with
        // Enemy, which prunes it.
        ESM = GameObject.FindGameObjectWithTag("EnemySpawnManager").GetComponent<EnemySpawnManager>();

    }
	
	// Update is called once per frame
	void Update () {
        if (timer == false)
        {
            if (gameObject.transform.position.x > x1 && gameObject.transform.position.x < x2)
            {
                if (gameObject.transform.position.z > z1)
                {
                    if (gameObject.transform.position.z > z1)
                    {
                        WashHands();

                    }
                }
            }
            
        }
        else if(animOver)
        {
            AfterWashHands();
            
        }

    }

    private void WashHands()
    {
        for (int i = 0; i < ESM.Enemies.Count; i++)
        {
            ESM.Enemies[i].gameObject.SetActive(false);
        }

        timer = true;

    }

    private void AfterWashHands(){
        for (int i = 0; i < ESM.Enemies.Count; i++)
        {
            ESM.Enemies[i].gameObject.SetActive(true);
        }
        gameObject.SetActive(true);
        timer = false;
        animOver = false;
    }
}
