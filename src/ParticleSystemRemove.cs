using UnityEngine;

public class ParticleSystemRemove : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only unparented effects are timed for removal; the drop-coin effect lives 1 s, all
		// others 0.5 s.
		if (this.transform.parent == null) {
			if(this.name == "Effect_DropCoin(Clone)")
			{
				Destroy(this.gameObject,1f);
			}
			else
			{
				Destroy(this.gameObject,0.5f);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
}
