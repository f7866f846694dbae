/*
 * Scrolls the vine background for the active background index. While climbing, the four big vine
 * pieces are recycled 1480 units upward once they fall 700 below the camera. Small vines are
 * placed at a moving spawn height. When fallDown is set, all of this runs in reverse. Vine mode
 * lasts 10 seconds and tints the shared material by tweening through VineColorChange. VineSetting
 * must run first to choose bgNum and assign the materials.
 */
using UnityEngine;
using System.Collections.Generic;
public class VineControl : MonoBehaviour
{
		
		public Transform cameraPosition;
		public GameManager gameManager;
		public GameObject[] vineParent;

	public int bgNum;


		public Material[] vineMaterial;

		public bool vineStatus;
		public float vineTimer;

		/// <summary>
		/// One entry per background. It holds that background's big vine pieces (four are used) and
		/// its small vine pieces (at least ten are used).
		/// </summary>
		[System.Serializable] 
		public class Vine
		{
				public Transform[] bigVine;
				public Transform[] smallVine;
		}
		
		public	List<Vine> vine = new List<Vine> ();

		/// <summary>
		/// The y where the next small vine is placed. It moves by a random 1800 to 3599 after each
		/// spawn.
		/// </summary>
		private float spawnSmallY = 400f;
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// Update is called once per frame
		void Update ()
		{

				if (!gameManager.fallDown) {

						for (int i = 0; i <4; i++) {
	
								// Four pieces spaced to cover 1480 units. Moving one up by 1480
								// puts it just above the others. z is reset to 100.
								if (cameraPosition.position.y - 700f >= vine [bgNum].bigVine [i].position.y) {
										vine [bgNum].bigVine [i].position = new Vector3 (vine [bgNum].bigVine [i].position.x, vine [bgNum].bigVine [i].position.y + 1480f, 100f);
								}
	

						}
			
						// A vine spawns once the camera is within 1200 below the spawn height. For
						// example, with the spawn height at 400, this happens when the camera y
						// reaches -800.
						if (spawnSmallY - 1200f <= cameraPosition.position.y) {
								int randomVine = Random.Range (0, 10);
								SpawnSmallVine (randomVine);
								// The integer overload excludes 3600, so steps run from 1800 to
								// 3599.
								spawnSmallY += Random.Range (1800, 3600);
						}
				} else {
			
						for (int i = 0; i <4; i++) {
				
								// The mirror of the climbing case for falling. Pieces 700 above
								// the camera drop by 1480, and spawning moves downward.
								if (cameraPosition.position.y + 700f <= vine [bgNum].bigVine [i].position.y) {
										vine [bgNum].bigVine [i].position = new Vector3 (vine [bgNum].bigVine [i].position.x, vine [bgNum].bigVine [i].position.y - 1480f, 100f);
								}
				
				
						}
			
						if (spawnSmallY + 1200f >= cameraPosition.position.y) {
								int randomVine = Random.Range (0, 10);
								SpawnSmallVine (randomVine);
								spawnSmallY -= Random.Range (1800, 3600);
						}
				
			
				}
		

		//vine status change
		if (vineStatus) {
						
			// Vine mode ends by itself after 10 seconds. VineStatusChange(false) then starts the
			// reverse tint.
			vineTimer += Time.deltaTime;
			
			if (vineTimer >= 10f) {
				
					vineTimer =0f;
					VineStatusChange(false);
				
			}
						
				}
		
		}

		void SpawnSmallVine (int spawnKind)
		{

			// spawnKind 0 to 9 picks which small vine piece is reused. The piece is switched on
			// and moved to spawnSmallY at z 150.
			vine [bgNum].smallVine [spawnKind].gameObject.SetActive (true);
			vine [bgNum].smallVine [spawnKind].position = new Vector3 (vine [bgNum].smallVine [spawnKind].position.x, spawnSmallY, 150f);

			// Only kinds 8 and 9 get a random tilt of up to 20 degrees either way.
			if (spawnKind == 8 || spawnKind == 9) {
				float ran = Random.Range (-20f, 20f);
				vine [bgNum].smallVine [spawnKind].localEulerAngles = new Vector3 (0, 0, 0 + ran);
			}

		}


	public void VineStatusStart()
	{
		
		// Tweens a value from 0 to 0.5 over half a second. Each step is fed to VineColorChange,
		// which colors by the vineStatus already set.
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"time", 0.5f,
			"from", 0.0f,
			"to", 0.5f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "VineColorChange"));
	}
	
	void VineColorChange(float amount)
	{

		if(bgNum == 0)
		{

			if(vineStatus)
			{
				// For background 0, the tint goes from grey (0.5, 0.5, 0.5, 0.5) at amount 0 to
				// (1, 0, 0.5, 1) at amount 0.5. The branch below runs the reverse path.
				vineMaterial[bgNum].color = new Color(0.5f+amount,0.5f-amount,0.5f,0.5f+amount);
			}
			else{
				vineMaterial[bgNum].color = new Color(1f-amount,0f+amount,0.5f,1f-amount);
				
			}

		}
		else if(bgNum == 1 || bgNum ==2 || bgNum == 3 )
		{

			if(vineStatus)
			{
				// Backgrounds 1 to 3 keep red at 0.5 and shift from grey toward (0.5, 0, 1, 1), or
				// back again. Other bgNum values leave the color unchanged.
				vineMaterial[bgNum].color = new Color(0.5f,0.5f-amount,0.5f+amount,0.5f+amount);
			}
			else{
				vineMaterial[bgNum].color = new Color(0.5f,0f+amount,1f-amount,1f-amount);
				
			}

		}
		
	}
	
	
	public void VineStatusChange(bool status)
	{
		
		// A repeated request is ignored. It neither resets the timer nor restarts the tint.
		if (vineStatus == status) {
			return;
		} else
			vineStatus = status;
		vineTimer = 0f;
		
		VineStatusStart();
		
	}

	/// <summary>
	/// randomBG must be 0 to 3 for the four vineParent groups. Only that group is activated, and
	/// its pieces share its material. Small vines start hidden until they are spawned.
	/// </summary>
	public void VineSetting(int randomBG)
	{
		
		bgNum = randomBG;
		
		//Set Active
		for (int i = 0; i <4; i++) {
				
			if(i==bgNum)
			{
				vineParent[i].SetActive(true);				
			}
			else
				vineParent[i].SetActive(false);
			
		}


		
		//Set Material
		
		for (int i = 0; i <vine[bgNum].bigVine.Length; i++) {

			vine [bgNum].bigVine[i].renderer.material = vineMaterial[bgNum];
			
		}
		
		for (int i = 0; i <vine[bgNum].smallVine.Length; i++) {
			
			vine [bgNum].smallVine [i].renderer.material = vineMaterial [bgNum];
			vine [bgNum].smallVine [i].gameObject.SetActive(false);
			
		}
		
		//Set Color
		
		vineMaterial[bgNum].color = new Color(0.5f,0.5f,0.5f,0.5f);

	}
		
		
}
