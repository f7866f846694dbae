/*
 * Keeps the idle piyo busy. Whenever no animation is playing, it picks a random action and plays
 * it. A jump tweens this object 20 units sideways and turns the piyo to face that way. Near the x
 * limits, an outward jump is turned back inward.
 */
using UnityEngine;

public class MainPiyoControl : MonoBehaviour {


	public GameObject piyo;

	// Use this for initialization
	void Start () {
		piyo.animation.Play ("PiyoIdle");
	}
	
	// Update is called once per frame
	void Update () {

		if (!piyo.animation.isPlaying)
		{
			// Gives 0 to 5. Only 0 and 1 are jumps, so idle is picked four times in six.
			int actionNum = Random.Range (0, 6);
				
			// Action 0 moves +20. At x of 180 or more it becomes action 1, which moves -20. The
			// mirror case below applies at -180.
			if( transform.position.x >= 180f &&  actionNum == 0){
				actionNum = 1;
			}

				if( transform.position.x <= -180f &&  actionNum == 1){
						actionNum = 0;
				}
			PlayAnimation(actionNum);

		}

	}

	void PlayAnimation(int actionNum)
	{
		if (actionNum == 0) {
			piyo.animation.Play("PiyoJump");
			iTween.MoveBy (this.gameObject, iTween.Hash ("x", 20f, "time", 0.5f, "easeType", "linear"));
			piyo.transform.eulerAngles = new Vector3 (0, 180, 0);

				} else if (actionNum == 1) {
			piyo.animation.Play("PiyoJump");
			iTween.MoveBy (this.gameObject, iTween.Hash ("x", -20f, "time", 0.5f, "easeType", "linear"));	
						piyo.transform.eulerAngles = new Vector3 (0, 0, 0);
				} else {
			piyo.animation.Play("PiyoIdle");
				}
	}
}
