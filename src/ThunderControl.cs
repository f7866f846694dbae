using UnityEngine;

/// <summary>
/// Every trigger entry, whatever the tag, is passed to the game manager as an item hit.
/// </summary>
public class ThunderControl : MonoBehaviour {

	public GameManager gameManager;

	public bool hitStatus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		print("Thunder Collider!"+other.gameObject.tag);
		gameManager.HitItemProcess (this.gameObject);

	}
}
