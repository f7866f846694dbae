using UnityEngine;

/// <summary>
/// Destroys its own object once it drifts past a fixed vertical distance from the main camera, with
/// separate limits for reverse mode and for meteors, named "Meteor0" and "Meteor1".
/// </summary>
public class ItemRemove : MonoBehaviour {

	public Transform cameraPosition;
	public GameManager gameManager;
	
	public float distance;

	// Use this for initialization
	void Start () {
	
		cameraPosition = Camera.mainCamera.transform;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

	}
	
	// Update is called once per frame
	void Update () {
	
		distance = cameraPosition.position.y - transform.position.y;

		// Meteors are excluded here so they survive to the larger 960 limit below.
		if (distance >= 430 && !gameManager.reverseStatus && !name.StartsWith("Meteor")) {
			Destroy(gameObject);
		}

		if (distance <= -400 && gameManager.reverseStatus) {
			Destroy(gameObject);
		}

		if (distance >= 960 && name.StartsWith("Meteor")) {
			Destroy(gameObject);
		}

		// Any active range impact clears every object carrying this script, whatever its distance.
		if (gameManager.rangeImpactStatus) {
			Destroy(gameObject);
		}

	}

}
