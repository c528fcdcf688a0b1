using UnityEngine;

public class Player : MonoBehaviour {
	
	public GameObject[] shootEffect;
	
	public Transform shootPoint;
	
	
	// The enemy hit by the last ray
	private Enemy enemyTarget;
	
	// References to a player model, animator, camera are here too
	public GameObject playerModel;
	
	public Animator playerAnimator;
	
	public Camera mainCamera;
	
	// Index of the shooting effect to spawn
	private int shootEffectID;
	
	
	// Used to tell if the player can shoot
	public bool canShoot = true;
	
	
	// Used everyframe
	void Update(){
        if (Input.GetMouseButtonDown(0)) {
            Debug.Log("Pressed left click, casting ray.");
            CastRay();
        }
	}
	
	
	// Casts a ray from the camera through the mouse position and shoots the enemy it hits.
	private void CastRay() {
        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Shooting is only checked after the ray, so a click while canShoot is false leaves
        // enemyTarget holding its previous value.
        if (Physics.Raycast(ray, out hit) && canShoot) {
            // Reassigned on each allowed hit, so it becomes null when the hit collider has no
            // Enemy.
            enemyTarget = hit.collider.gameObject.GetComponent<Enemy>();
            if (enemyTarget != null) {
                playerAnimator.Play("attack");
                enemyTarget.ShootEnemy();
                playerModel.transform.LookAt(enemyTarget.transform);
                Debug.Log("Hit Enemy");
                // shootEffectID must index into shootEffect; an empty array throws here.
                GameObject g = Instantiate(shootEffect[shootEffectID], shootPoint.position, shootPoint.rotation) as GameObject;
                g.transform.LookAt(enemyTarget.transform);
            }
        }
    }
	
}
