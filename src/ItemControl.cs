/*
 * Moves and removes obstacles and items. Only objects without a parent pick their kind and motion
 * from their name in Start. Update then moves each kind every frame and destroys the object when
 * it leaves the view or fever starts. On contact, the object goes to the game manager's item
 * handling and is destroyed.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour 
{
	/// <summary>
	/// Kinds without a movement branch in Update (the poisons, wings and bomb) move only through
	/// any tween they have. An object whose name matches no case in CheckItemKind keeps the
	/// itemKind it already had.
	/// </summary>
	public enum ItemKind
	{
		condor,
		cloud,
		cloudThunder, 
		leaves,
		flower,
		balloon,
		ufo,
		redPoison,
		blackPoison,
		bluePoison,
		goldWing,
		grayWing,
		bomb,
		meteor0,
		meteor1,
	}

	public ItemKind itemKind;

	public float flySpeed;
	public float rotSpeed;
	/// <summary>
	/// Holds 1 or 2. Value 2 mirrors the object so it travels toward +x, and it also selects which
	/// wrap edge applies.
	/// </summary>
	public int flyDir;

	/// <summary>
	/// Distance covered this frame, found as Time.deltaTime * flySpeed.
	/// </summary>
	public float fly;

	public float distance;

	/// <summary>
	/// Seconds since the wing animation last played; it resets at 2.
	/// </summary>
	public float condorAnimationTime;

	public PackedSprite thisItemSprite;

	public GameManager gameManager;

	public Transform playerPos;

	public bool thunderStatus;

	public Transform cameraPosition;
	private float distanceY;

	public bool seed;


	void Start () 
	{
		// Parented seed objects skip both CheckItemKind and all of Update.
		if(transform.parent == null) 
		{
			seed = false;
			CheckItemKind();
		}

		else seed = true;
	}

	void Update () 
	{
		if(seed == false)
		{
			distanceY = cameraPosition.position.y - transform.position.y;

			// Meteors ignore reverseStatus and are only removed 960 units below the camera.
			if(itemKind != ItemKind.meteor0 && itemKind != ItemKind.meteor1)
			{
				if(gameManager.reverseStatus == false)
				{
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
			}

			else
			{
				if(distanceY >= 960)
				{
					Destroy(gameObject);
				}
			}

			// Fever removes every non-seed item, whatever its kind.
			if(gameManager.feverStatus)
			{
				Destroy(gameObject);
			}

			if(itemKind == ItemKind.condor)
			{
				fly = Time.deltaTime * flySpeed;
				condorAnimationTime += Time.deltaTime;
				
				// Translate moves along the object's own axes, which scale does not affect, so the
				// sign of localScale.x sets direction. A mirrored (negative) scale moves the
				// object toward +x.
				transform.Translate(-fly * transform.localScale.x, 0, 0);
				
				// Objects moving right wrap from beyond 300 to 600 units left; objects moving left
				// wrap the opposite way.
				if(transform.position.x > 300 && flyDir == 2)
				{
					transform.position -= Vector3.right * 600;
				}
				
				if(transform.position.x < -300 && flyDir == 1)
				{
					transform.position += Vector3.right * 600;
				}

				if(condorAnimationTime >= 2)
				{
					thisItemSprite.PlayAnim("wing");
					condorAnimationTime = 0;
				}
			}

			if(itemKind == ItemKind.cloud ||
			   itemKind == ItemKind.ufo || 
			   itemKind == ItemKind.balloon)
			{
				fly = Time.deltaTime * flySpeed;
				
				transform.Translate(-fly * transform.localScale.x, 0, 0);
				
				if(transform.position.x > 300 && flyDir == 2)
				{
					transform.position -= Vector3.right * 600;
				}
				
				if(transform.position.x < -300 && flyDir == 1)
				{
					transform.position += Vector3.right * 600;
				}
			}

			if(itemKind == ItemKind.cloudThunder)
			{
				fly = Time.deltaTime * flySpeed;
				
				// The thunder cloud chases the player horizontally and flips to face them. When
				// the x values are equal it stays in place.
				if(transform.position.x > playerPos.position.x)
				{
					transform.localScale = new Vector3(1,1,1);
					transform.Translate(-fly,0 ,0);
				}
				
				if(transform.position.x < playerPos.position.x)
				{
					transform.localScale = new Vector3(-1,1,1);
					transform.Translate(fly,0, 0);
				}
			}

			if(itemKind == ItemKind.meteor0)
			{				
				fly = Time.deltaTime * flySpeed;		
				// At 60 fps with speed 400, this is about 6.7 units down and 3.3 sideways each
				// frame; meteor1 drifts the opposite way.
				transform.Translate(-fly/2,-fly, 0);
			}

			if(itemKind == ItemKind.meteor1)
			{				
				fly = Time.deltaTime * flySpeed;		
				transform.Translate(fly/2,-fly, 0);
			}
		
			if(itemKind == ItemKind.leaves)
			{
				fly = Time.deltaTime * flySpeed;		
				transform.Translate(0,-fly, 0);
			}

			if(itemKind == ItemKind.flower)
			{
				fly = Time.deltaTime * flySpeed;		
				transform.Translate(0,-fly, 0);
			}

		}
	}

	void CheckItemKind()
	{
		if(name == "Condor")
		{
			itemKind = ItemKind.condor;
			flySpeed = 120;
			
			// The integer Random.Range excludes its upper bound, so this yields 1 or 2.
			flyDir = Random.Range(1,3);
			if(flyDir == 1) 
			{	
				// Multiplying by 1 keeps the prefab's facing; the flyDir 2 branch mirrors it.
				transform.localScale = new Vector3(transform.localScale.x * 1,transform.localScale.y,transform.localScale.z);
			}
			
			if(flyDir == 2) 
			{
				transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
			}
			
			// The tween bobs the object 50 units down and back up while Update moves it sideways.
			iTween.MoveBy(gameObject, iTween.Hash("y", -50, "time", 1.5f, "easeType", "linear", "loopType", "pingPong"));	
		}

		if(name == "Cloud")
		{
			itemKind = ItemKind.cloud;
			flySpeed = 40;
			flyDir = Random.Range(1,3);

			if(flyDir == 1) 
			{
				transform.localScale = new Vector3(transform.localScale.x * 1,transform.localScale.y,transform.localScale.z);
			}

			if(flyDir == 2) 
			{
				transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
			}

			iTween.MoveBy(gameObject, iTween.Hash("y", -20, "time", 1.0f, "easeType", "easeInOutSine", "loopType", "pingPong"));
		}

		if(name == "CloudThunder")
		{
			itemKind = ItemKind.cloudThunder;
			flySpeed = 40;

			iTween.MoveBy(gameObject, iTween.Hash("y", -20, "time", 1.0f, "easeType", "easeInOutSine", "loopType", "pingPong"));
		}

		if(name == "Leaves")
		{
			itemKind = ItemKind.leaves;
			flySpeed = 5;
		}

		if(name == "Flower")
		{
			itemKind = ItemKind.flower;
			flySpeed = 200;
			// iTween treats RotateBy amounts as full turns, so the flower spins once every 2
			// seconds while it falls.
			iTween.RotateBy(gameObject, iTween.Hash("z", 1.0, "time", 2, "easeType", "linear", "loopType", "loop"));
		}

		if(name == "Balloon")
		{
			itemKind = ItemKind.balloon;
			flySpeed = 20;
			
			flyDir = Random.Range(1,3);
			
			if(flyDir == 1) 
			{
				transform.localScale = new Vector3(transform.localScale.x * 1,transform.localScale.y,transform.localScale.z);
			}
			
			if(flyDir == 2) 
			{
				transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
			}
		}

		if(name == "UFO")
		{
			itemKind = ItemKind.ufo;
			flySpeed = 40;
			flyDir = Random.Range(1,3);
			
			if(flyDir == 1) 
			{
				transform.localScale = new Vector3(transform.localScale.x * 1,transform.localScale.y,transform.localScale.z);
			}
			
			if(flyDir == 2) 
			{
				transform.localScale = new Vector3(transform.localScale.x * -1,transform.localScale.y,transform.localScale.z);
			}
			
			iTween.MoveBy(gameObject, iTween.Hash("y", -20, "time", 1.0f, "easeType", "easeInOutSine", "loopType", "pingPong"));
		}

		// The poisons and wings only get a kind; Update has no motion branch for them.
		if(name == "RedPoison")
		{
			itemKind = ItemKind.redPoison;
		}

		if(name == "BlackPoison")
		{
			itemKind = ItemKind.blackPoison;
		}

		if(name == "BluePoison")
		{
			itemKind = ItemKind.bluePoison;
		}

		if(name == "GoldWing")
		{
			itemKind = ItemKind.goldWing;
		}

		if(name == "GrayWing")
		{
			itemKind = ItemKind.grayWing;
		}

		if(name == "Meteor0")
		{
			itemKind = ItemKind.meteor0;
			flySpeed = 400;
		}

		if(name == "Meteor1")
		{
			itemKind = ItemKind.meteor1;
			flySpeed = 400;
		}
	}

	void OnTriggerEnter(Collider other)
	{			
		gameManager.HitItemProcess(gameObject);
		Destroy(gameObject);
	}
}
