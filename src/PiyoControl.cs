/*
 * Makes each pet trail the one ahead of it. PiyoPet0 follows the player, PiyoPet1 follows
 * PiyoPet0, and PiyoPet2 follows PiyoPet1. Each frame after the jump starts, the pet eases toward
 * its target. Outside vine mode it wraps by 480 when the player passes x 240, and it flips its x
 * scale against the player's.
 */
using UnityEngine;

public class PiyoControl : MonoBehaviour
{
		public PlayerControl playerControl;
		public VineControl vineControl;
		public bool followStatus;
		public Transform playerPos;
		public Transform target;
		private float heightDamping = 10.0f;

		void Start ()
		{
				TargetSetting ();
		}

		public void TargetSetting ()
		{
				if (this.name == "PiyoPet0") {
						target = playerPos;	
				}
		
				// If the leading pet does not exist yet, target stays unset. Update retries every
				// frame until that pet appears.
				if (this.name == "PiyoPet1" && GameObject.Find ("PiyoPet0")) {
						target = GameObject.Find ("PiyoPet0").transform;
				}	
		
				if (this.name == "PiyoPet2" && GameObject.Find ("PiyoPet1")) {
						target = GameObject.Find ("PiyoPet1").transform;
				}
		}
		
void Update ()
		{

				if (!target)
						TargetSetting ();


				if (target && playerControl.startJump) {

						Vector3 targetPos = target.position;
				
						Vector3 myPos = transform.position;
						// The blend factor is 10 times deltaTime. At 60 fps that covers about a
						// sixth of the gap each frame. z is pinned to 10.
						myPos = new Vector3 (Mathf.Lerp (myPos.x, targetPos.x, heightDamping * Time.deltaTime), Mathf.Lerp (myPos.y, targetPos.y, heightDamping * Time.deltaTime), 10f);
				
						this.transform.position = myPos;
				
						// Wrapping is skipped in vine mode. Otherwise the pet jumps 480 across
						// whenever the player is beyond plus or minus 240.
						if (!vineControl.vineStatus) {
								if (playerPos.position.x > 240f) {
										transform.position = transform.position - Vector3.right * 480f;
								}
					
								if (playerPos.position.x < -240f) {
										transform.position = transform.position + Vector3.right * 480f;
								}
						}

						
						// Keeps the pet's x scale sign opposite to the player's. This resets its y
						// and z scale to 1.
						if (playerPos.localScale.x > 0.0f) {

								if (transform.localScale.x > 0.0f) {
										transform.localScale = new Vector3 (transform.localScale.x * -1.0f, 1.0f, 1.0f); 
								}
				
						}
						
						if (playerPos.localScale.x < 0.0f) {
								
								if (transform.localScale.x < 0.0f) {
										transform.localScale = new Vector3 (transform.localScale.x * -1.0f, 1.0f, 1.0f); 
								}
								
						}
		}
		}

}
