/*
 * Removes a fever coin once the camera is 430 units above it, or 400 below when reversed; any
 * trigger contact reports it to the game manager, then destroys it.
 */
using UnityEngine;

public class FeverCoinControl : MonoBehaviour {
	
	public GameManager gameManager;
	public Transform cameraPosition;

	private float distanceY;
	private bool seed;

	void Start()
	{
		// Coins with a parent skip the distance check, so the camera distance never removes them.
		if(transform.parent == null)
			seed = false;
		else
			seed = true;

	}
	void Update()
	{
		if(!seed)
		{
			distanceY = cameraPosition.position.y - transform.position.y;
			if(!gameManager.reverseStatus)
			{
				if(distanceY >= 430f)		//피코가 이끌림의 영향을 받을 수 있는 거리보다 조금 큰 값
					Destroy(this.gameObject);
			}
			else
			{
				if(distanceY <= -400f)
					Destroy(this.gameObject);
			}
		}

	}
	void OnTriggerEnter (Collider other)
	{
			gameManager.HitItemProcess(this.gameObject);	
			
			Destroy (this.gameObject);
	}	


}
