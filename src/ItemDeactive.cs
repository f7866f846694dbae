/*
 * Destroys objects 480 or more units below the main camera, except those named as hearts or coins,
 * which this script leaves in place.
 */
using UnityEngine;

public class ItemDeactive : MonoBehaviour 
{
	public Transform cameraPosition;

	void Start () 
	{
		cameraPosition = Camera.mainCamera.transform;
	}

	void Update () 
	{
		float distanceY = cameraPosition.position.y - transform.position.y;

		if(distanceY >= 480)
		{
			if( name != "Heart" && 
			    name != "Heart_Half" && 
			   name != "Heart_Clear" &&
			   name != "FakeHeart" &&
			   name != "Coin" &&
			   name != "Coin_Gold" &&
			   name != "MoveXHeart" &&
			   name != "MoveYHeart")
			
			{
				Destroy(gameObject);
			}
		}
	}
}
