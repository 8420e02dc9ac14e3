/*
 * Runs a shrinking slow-down bubble around the player: while the sphere still has scale, the
 * player's drag is 25 and missiles close to it move at 0.5. It shrinks by 0.5 units per second. It
 * ends when its x scale reaches zero or on a left-click release over a BackGround, PlayerToKill or
 * Spikes surface. Either way, drag, missile speed and CanBePlayed are restored, sphere2 is shown
 * and the sphere hides itself. A click near the centre also teleports the player and turns on the
 * camera's fisheye.
 */
using UnityEngine;

public class SphereScript : MonoBehaviour {

	private Vector3 clickPos;
	public GameObject playerObj;
	public GameObject sphere2;
	public Transform target;

	void Update () {

		// Only the x axis is checked; the step below can push it slightly negative, which takes
		// the else branch on the next frame.
		if (transform.localScale.x > 0) {

			transform.localScale -= new Vector3 (0.5f, 0.5f, 0.5f) * Time.deltaTime;

			if (sphere2 != null) {
				sphere2.transform.localScale -= new Vector3 (0.5f, 0.5f, 0.5f) *
					Time.deltaTime;
			}

			playerObj.GetComponent<Rigidbody>().drag=25f;
			CheckDistance();
		} else {
			playerObj.GetComponent<PlayerMove>().CanBePlayed=true;
			playerObj.GetComponent<Rigidbody>().drag=0f;
			ResetMissileSpeed();
			if(sphere2!=null)
				sphere2.SetActive(true);
			gameObject.SetActive(false);
		}

		if (Input.GetMouseButtonUp (0)) {

						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;

						if (Physics.Raycast (ray, out hit, 35.0f)) {
								if (hit.collider.gameObject.tag == "BackGround" || 
				                    hit.collider.gameObject.tag == "PlayerToKill"||
				                    hit.collider.gameObject.tag == "Spikes") {
									
										// Low hits are raised by 0.6 and z is flattened to 0.
										if(hit.point.y<1f)
											clickPos = new Vector3 (hit.point.x, hit.point.y+0.6f, 0f );
										else
											clickPos = new Vector3 (hit.point.x, hit.point.y, 0f );

			                    		float dist = Vector3.Distance (clickPos, transform.position);

			                    		// The click must lie within half the current x scale of
			                    		// the centre; with scale 4, points under 2 units away
			                    		// count.
			                    		if (dist * 2 < transform.localScale.x) {
														playerObj.transform.position = clickPos;
														Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled=true;
														Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthX=0.5f;
														Camera.main.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().strengthY=0.5f;
			                    		}
										// These restore steps run whether or not the teleport
										// happened.
										playerObj.GetComponent<Rigidbody>().drag=0f;
										ResetMissileSpeed();
										playerObj.GetComponent<PlayerMove>().CanBePlayed=true;
										if(sphere2!=null)
											sphere2.SetActive(true);
										gameObject.SetActive(false);
								}
						}
				}
	}

	void ResetMissileSpeed(){

		GameObject[] missiles = GameObject.FindGameObjectsWithTag ("Missile");
		if (missiles.Length != 0) {
			foreach(GameObject missile in missiles){
				// Every tagged missile gets speed 5, however far away it is.
				missile.GetComponent<Follow>().moveSpeed=5f;
			}
		}
	}

	void CheckDistance(){
		
		GameObject[] missiles = GameObject.FindGameObjectsWithTag ("Missile");
		if (missiles.Length != 0) {
			foreach(GameObject missile in missiles){
				// The scale 10/4.7 sets the reach; with x scale 2, missiles within about 0.94
				// units slow down and stay slow until ResetMissileSpeed.
				if(Vector3.Distance(missile.transform.position,transform.position)*10/4.7<transform.localScale.x){
					missile.GetComponent<Follow>().moveSpeed=0.5f;
				}	
			}
		}
	}
}
