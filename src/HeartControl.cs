/*
 * Drives heart and coin pickups. Objects without a parent are destroyed once they pass the camera,
 * or when a range impact is active, and may be pulled toward the player by a magnet. Update sets
 * the magnet flags each frame from game manager state. LateUpdate then moves the pickup using
 * those flags. On contact, the pickup goes to the game manager's item handling before it is
 * destroyed.
 */
using UnityEngine;

public class HeartControl : MonoBehaviour 
{
	private float distance;

	public Transform playerPos;
	public GameManager gameManager;

	public bool magnetStatus;
	public bool piyoMagnetStatus;

	public Transform cameraPosition;
	private float distanceY;

	private float range;
	private float time;

	public bool seed;

	private bool tagCoin;

	void Start () 
	{
		// Parented objects count as seeds, and Update skips all of its logic for them.
		if(transform.parent == null) seed = false;
		else seed = true;

		if(name == "MoveXHeart") MoveXAction();
		if(name == "MoveYHeart") MoveYAction();

		if(tag == "Coin" || tag == "GoldCoin")
		{
			tagCoin = true;
		}
	}
	
	void Update () 
	{
		if(seed == false)
		{
			distanceY = cameraPosition.position.y - transform.position.y;

			if(gameManager.reverseStatus == false)
			{
				// Normal scrolling removes the pickup 430 units below the camera; reverse
				// scrolling removes it 400 units above.
				if(distanceY >= 430)
				{
					Destroy(gameObject);
				}
			}

			if(gameManager.reverseStatus == true)
			{
				if(distanceY <= -400)
				{
					Destroy(gameObject);
				}
			}

			if(gameManager.rangeImpactStatus)
			{
				Destroy(gameObject);
			}

			if(gameManager.hitUFO)
			{
				// A UFO hit magnetises every non-seed pickup, hearts included. The 240-unit range
				// limit in LateUpdate still applies unless piyoMagnetStatus was left true from
				// earlier.
				if(magnetStatus == false) magnetStatus = true;
			}
			
			else 
			{
				// The piyo magnet pulls only objects tagged Coin or GoldCoin, and the pull has no
				// range limit.
				if(gameManager.piyoMagnetStatus && tagCoin) 
				{
					magnetStatus = true;
					piyoMagnetStatus = true;
				}
				
				else 
				{
					magnetStatus = false;
					piyoMagnetStatus = false;
				}
			}

		}

	}

	void MoveXAction()
	{
		range = Random.Range(100, 200);

		// This makes the first swing head toward the centre. For example, x = 80 with range 150
		// moves to -70 and back.
		if(transform.position.x > 0) range *= -1;

		time = Random.Range(2f, 4f);

		iTween.MoveBy(gameObject, iTween.Hash("x", range, "time", time, "easeType", "linear", "loopType", "pingPong"));
	}

	void MoveYAction()
	{
		range = Random.Range(100, 400);
		time = Random.Range(2f, 4f);
		iTween.MoveBy(gameObject, iTween.Hash("y", range, "time", time, "easeType", "linear", "loopType", "pingPong"));
	}

	void LateUpdate()
	{
		if(magnetStatus)
		{
			distance = Vector3.Distance(transform.position, playerPos.position);
			
			// The pull applies within 240 units, or at any distance under the piyo magnet.
			if(distance <= 240 | piyoMagnetStatus == true)
			{
				float speed = 600;
				speed *= Time.deltaTime;
				
				Vector3 target = playerPos.position;
				Vector3 position = transform.position;
				
				// The step fraction is speed/distance, and y uses twice that fraction. At 60 fps
				// speed is 10, so at distance 200 x closes 5% of the gap and y closes 10%. Lerp
				// clamps the fraction at 1.
				position = new Vector3(Mathf.Lerp(position.x, target.x, speed/distance), Mathf.Lerp(position.y, target.y, speed/distance * 2), 0);
				transform.position = position;
				
				// When the player is past ±240, the pickup shifts 480 units the same way so it
				// follows the wrapped player.
				if(playerPos.position.x > 240)
				{
					transform.position -= Vector3.right * 480;
				}
				
				if(playerPos.position.x < -240)
				{
					transform.position += Vector3.right * 480;
				}		
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{			
		gameManager.HitItemProcess(gameObject);
		Destroy(gameObject);
	}
}
