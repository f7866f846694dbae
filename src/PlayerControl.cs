/*
 * Drives a tilt-steered, jumping character through a Unity CharacterController. Start reads the
 * chosen character, its level and its costume skill from PlayerPrefs, derives gravity, horizontal
 * fly speed and a jump multiplier from them, and spawns the character model as a child. Each
 * Update wraps the horizontal position, steers from the accelerometer, applies gravity clamped by
 * maxFallSpeed and moves the controller. The public methods set verticalSpeed through
 * CalculateJumpVerticalSpeed or swap the gravity and fall limits. Awake caches the controller
 * before any Update runs.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class PlayerControl : MonoBehaviour
{
	[System.Serializable]
	public class PlatformerControllerMovement
	{
		
		/// <summary>
		/// Positive is upward; Update lowers it by gravity every frame and clamps it at
		/// -maxFallSpeed.
		/// </summary>
		[System.NonSerialized]
		public float verticalSpeed = 00f;
		
		[System.NonSerialized]
		public float speed = 00f;
		
		[System.NonSerialized]
		public bool isMoving = false;
		
		[System.NonSerialized]
		public CollisionFlags collisionFlags;

		[System.NonSerialized]
		public Vector3 velocity = Vector3.zero;
		
		[System.NonSerialized]
		public float hangTime = 0.0f;


		public float flySpeed = 600f; // how fast we can fly horizontally
		/// <summary>
		/// Overwritten by CharacterSetting and set to zero by SpecialItem and StandBy.
		/// </summary>
		public float gravity = 1500f;
		public float maxFallSpeed = 1500f;
		public float speedSmoothing = 4f; // speed increase in the air.	


		[System.NonSerialized]
		public Vector3 direction = Vector3.zero;
		
		[System.NonSerialized]
		public Vector3 inAirVelocity = Vector3.zero;
	}
	
	[System.Serializable]
	public class PlatformerControllerJumping
	{		
		[System.NonSerialized]
		public bool jumping = false;
		
		[System.NonSerialized]
		public bool reachedApex = false;
		
		[System.NonSerialized]
		public float lastStartHeight = 0;
		
		public bool enabled = true;
		
		/// <summary>
		/// Used only by StartGame; with gravity 1500 it gives a launch speed of sqrt(20*32*1500),
		/// about 980.
		/// </summary>
		public float height = 32f;
		
		[System.NonSerialized]
		public float repeatTime = 0.05f;
		
		[System.NonSerialized]
		public float timeout = 0.15f;
		
		[System.NonSerialized]
		public float lastButtonTime = -10;
		
		[System.NonSerialized]
		public float lastTime = -1;
	}

	public GameManager gameManager;
	public SoundManager soundManager;
	public CharacterLevelManager levelManager;
	public GameObject playerCharacter;
	public GameObject animalShadow;
	public VineControl vineControl;
	public bool canControl = false;
	public float jumpSpeed = 1;
	public bool startJump = false;
	/// <summary>
	/// Net count of edge wraps: wrapping from the left edge adds one and wrapping from the right
	/// edge subtracts one.
	/// </summary>
	public int warpCount = 0;
	
	public bool specialItemStatus = false;
	public float specialFlySpeed = 0f;
	
	public PlatformerControllerMovement movement;
	public PlatformerControllerJumping jump;
	
	private CharacterController controller;
	
	public CharacterManager characterManager;
	public int playerCharacterNum;
	public int characterStyle;
	public int costumeSkill;
	public float costumeSkillAmount;
	
	public float h;
	
	public float characterGravity;
	public float characterFlySpeed;
	public float characterJumpSpeed;
	public float characterGoldChance;
	public float characterScoreChance;
	
	public GUIText attributeTxt;
	
	void Start ()
	{
		// A missing key reads as 0, so character 0 is the default.
		playerCharacterNum = PlayerPrefs.GetInt("PlayerCharacter");
		print ("Player Character Number : " + playerCharacterNum);
		CharacterSetting(playerCharacterNum);
	}
	
	/// <summary>
	/// Level-based arrays are read at characterLevel - 1, so the saved level must be at least 1.
	/// </summary>
	void CharacterSetting (int characterNum)
	{
		characterStyle = PlayerPrefs.GetInt("CostumeStyle" + characterNum);
		print ("Player Character Style Number : " + characterStyle);
		
		int characterLevel = PlayerPrefs.GetInt("CharacterLevel" + characterNum);
		print ("CharacterLevel : " + characterLevel);
		
		// Level 3, for example, gives 8.
		gameManager.itemBonusTime = (characterLevel - 1) * 4;
		
		// Any other character number leaves these five fields unchanged.
		switch (characterNum)
		{
		case 0:
			// Subtracts from the base 1500 a share of 150 given by the level's skill amount
			// divided by 100.
			characterGravity = 1500f - ((levelManager.characterSkill[0].characterSkillAmount[characterLevel - 1] / 100) * 150f);
			characterFlySpeed = 500f;
			characterJumpSpeed = 1f;
			characterGoldChance = 0f;
			characterScoreChance = 0f;
			break;
		case 1:
			characterGravity = 1500f;
			characterFlySpeed = 500f;
			// At level 1 the multiplier stays at a flat 1.05.
			if(characterLevel > 1) characterJumpSpeed = 1.05f + ((levelManager.characterSkill[1].characterSkillAmount[characterLevel - 1] / 100) * 0.1f);
			else characterJumpSpeed = 1.05f;
			characterGoldChance = 0f;
			characterScoreChance = 0f;
			break;
		case 2:
			characterGravity = 1500f;
			characterFlySpeed = 500f;
			characterJumpSpeed = 0.95f;
			characterGoldChance = levelManager.characterSkill[2].characterSkillAmount[characterLevel - 1];
			characterScoreChance = 0f;
			break;
		case 3:
			characterGravity = 1500f;
			characterFlySpeed = 500f;
			characterJumpSpeed = 1f;
			characterGoldChance = 0f;
			characterScoreChance = levelManager.characterSkill[3].characterSkillAmount[characterLevel - 1];
			break;
		}
		
		// The stored slot is one-based, so subtracting 1 gives the index appended to the key
		// below.
		int useCostumeSkillNum = PlayerPrefs.GetInt("CostumeUseSkill" + characterNum) - 1;
		
		costumeSkill = PlayerPrefs.GetInt("HaveCostumeSkill" + characterNum + useCostumeSkillNum) - 1;
		
		// Values of 100 and above fold back, so a stored 103 becomes 102 and then 2, the gold
		// bonus; a missing key gives -1, which matches no case.
		if (costumeSkill >= 100) costumeSkill -= 100;
		print ("Player Costume Skill : " + costumeSkill);
		
		costumeSkillAmount = PlayerPrefs.GetFloat("HaveCostumeSkillAmount" + characterNum + useCostumeSkillNum);
		print ("Player Costume Skill Amount : " + costumeSkillAmount);
		
		switch (costumeSkill)
		{
		case 0:
			// An amount of 5 lowers gravity by 50.
			characterGravity = characterGravity - (costumeSkillAmount * 10);
			break;
		case 1:
			characterFlySpeed = characterFlySpeed + (costumeSkillAmount * 10);
			break;
		case 2:
			characterGoldChance = characterGoldChance + costumeSkillAmount;
			break;
		case 3:
			characterJumpSpeed = characterJumpSpeed + (costumeSkillAmount / 100);
			break;
		case 4:
			characterScoreChance = characterScoreChance + costumeSkillAmount;
			break;
		}
		
		// Parenting makes the model follow the controller's moves and scale flips.
		playerCharacter = Instantiate(characterManager.character[characterNum].style[characterStyle].styleCharacter) as GameObject;
		
		playerCharacter.transform.parent = gameObject.transform;
		
		// Copied into the live settings; ResetStatus later restores them from the character
		// fields.
		movement.gravity = characterGravity;
		movement.flySpeed = characterFlySpeed;
		jumpSpeed = characterJumpSpeed;
	}
	
	void Awake ()
	{
		controller = GetComponent<CharacterController>();
	}

	void UpdateSmoothedMovementDirection ()
	{
		float h = Input.acceleration.x;
		
		// Without control, tilt is zeroed, so the direction holds and the airborne speed eases
		// toward zero.
		if (!canControl) h = 0f;
		if (gameManager.hitBlackPoison) h = -h;
		
		// Flipping the sign of localScale.x turns the character to face the tilt; readings within
		// 0.01 of zero leave it as it is.
		if (h >= 0.01f)
		{
			if (transform.localScale.x < 0f)
			{
				transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
			}
		}
		if (h <= -0.01f)
		{
			if (transform.localScale.x > 0f)
			{
				transform.localScale = new Vector3(transform.localScale.x * -1f, transform.localScale.y, transform.localScale.z);
			}
		}
		
		// Tripled and clamped, so a tilt of 0.2 becomes 0.6 and any tilt past about 0.33 gives
		// full speed.
		h *= 3f;
		if (h >= 1f) h = 1f;
		if (h <= -1f) h = -1f;
				
		movement.isMoving = Mathf.Abs (h) > 0.1f;
		
		// Readings too small to count as moving keep the last direction.
		if (movement.isMoving) movement.direction = new Vector3 (h, 0, 0);

		// Speed only changes while airborne.
		if (!controller.isGrounded)
		{
			// With smoothing 4 and a 0.016 s frame, speed covers 6.4 percent of the gap to the
			// target each frame.
			float curSmooth = movement.speedSmoothing * Time.deltaTime;
			float targetSpeed = Mathf.Min(Mathf.Abs (h), 1);
			targetSpeed *= movement.flySpeed;
			movement.speed = Mathf.Lerp(movement.speed, targetSpeed, curSmooth);
			movement.hangTime = 0;
		}
	}
	
	float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		// A jump height of 1 with gravity 1500 gives sqrt(30000), about 173; zero gravity gives
		// zero.
		return Mathf.Sqrt(20 * targetJumpHeight * movement.gravity);
	}
	
	void Update()
	{
		// Past either edge at 240 the character reappears on the opposite side; while the vine is
		// active it is held at the edge, with z set to -5, instead.
		if (transform.position.x > 240)
		{
			if (!vineControl.vineStatus)
			{
				transform.position -= Vector3.right * 480;
				warpCount --;
			}
			else transform.position = new Vector3(240, transform.position.y, -5);
		}
		if (transform.position.x < -240)
		{
			if (!vineControl.vineStatus)
			{
				transform.position += Vector3.right * 480;
				warpCount ++;
			}
			else transform.position = new Vector3(-240, transform.position.y, -5);
		}
		
		// Three net wraps in either direction switch the vine on and restart the count.
		if (warpCount >= 3 || warpCount <= -3)
		{
			warpCount = 0;
			vineControl.VineStatusChange(true);
		}
		
		UpdateSmoothedMovementDirection();
		
		movement.verticalSpeed -= movement.gravity * Time.deltaTime;
		
		movement.verticalSpeed = Mathf.Max (movement.verticalSpeed, -movement.maxFallSpeed);
		
		// Direction x lies in -1 to 1, so horizontal speed never exceeds flySpeed; the sum is a
		// velocity until scaled by the frame time.
		Vector3 moveDistance = movement.direction * movement.speed + new Vector3 (0, movement.verticalSpeed, 0);
		moveDistance *= Time.deltaTime;
		
		movement.collisionFlags = controller.Move(moveDistance);
		
		// Moves the transform directly, on top of the controller move.
		if (specialItemStatus)
		{
			float speedAmount = Time.deltaTime * specialFlySpeed;
			transform.Translate(0, speedAmount, 0);
		}
		
		// Once falling begins, the rising animation gives way to the queued falling sequence.
		if (movement.verticalSpeed < 0f && playerCharacter.animation.IsPlaying("jump")) {
			playerCharacter.animation.Play("jump_end");
			playerCharacter.animation.PlayQueued("down_start");
			playerCharacter.animation.PlayQueued("down");
		}
		// These flags are cleared once vertical speed drops to 600 or below.
		if(movement.verticalSpeed <= 600f)
		{
			if (gameManager.piyoUse) gameManager.piyoUse = false;
			if (gameManager.hitFlower) gameManager.hitFlower = false;
			if (gameManager.hitLeaves) gameManager.hitLeaves = false;
		}
	}
	
	public void StartGame ()
	{
		// The opening launch uses jump.height unscaled by jumpSpeed.
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
		canControl = true;
		startJump = true;
		animalShadow.SetActive(false);
	}
	
	void CharacterJumpAnimation()
	{
		if (movement.verticalSpeed <= 0f) playerCharacter.animation.Play("jump_start");
		playerCharacter.animation.Play("jump");
	}
	
	public void Jumping (float jump)
	{
		// The argument is a height factor, scaled by the character's jump multiplier.
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump * jumpSpeed);
		CharacterJumpAnimation();
	}
	
	public void SpecialItem (int itemType)
	{
		// Types 0 and 1 behave alike; any other type still turns the item on with the previous
		// specialFlySpeed.
		if (itemType == 0)
		{
			specialFlySpeed = 400f;
			playerCharacter.animation.Play("normal01");
		}
		if (itemType == 1)
		{
			specialFlySpeed = 400f;
			playerCharacter.animation.Play("normal01");
		}
		if (itemType == 2)
		{
			specialFlySpeed = 1200f;
			playerCharacter.animation.Play("jump");
		}
		if (itemType == 3)
		{
			specialFlySpeed = 1000f;
			playerCharacter.animation.Play("jump");
		}
		specialItemStatus = true;
		// Computed before gravity is zeroed, since a zero gravity would give no launch speed;
		// afterwards vertical speed stays constant until gravity is restored.
		movement.verticalSpeed = CalculateJumpVerticalSpeed(1f * jumpSpeed);
		movement.gravity = 0;
	}
	
	public void StandBy()
	{
		// With gravity and fall cap both zero, downward speed is clipped to zero, while any upward
		// speed is kept.
		movement.gravity = 0;
		movement.maxFallSpeed = 0;
		canControl = false;
	}
	
	public void ResetStatus ()
	{
		jumpSpeed = characterJumpSpeed;
		movement.gravity = characterGravity;
		movement.maxFallSpeed = 1500;
		
		// A scale of 1 turns the character back to face right.
		transform.localScale = new Vector3(1f, 1f, 1f);
		
		warpCount = 0;
	}
	
	public void ReverseResetStatus ()
	{
		jumpSpeed = characterJumpSpeed;
		// Half gravity and a lower fall cap of 800.
		movement.gravity = characterGravity * 0.5f;
		movement.maxFallSpeed = 800;
		
		transform.localScale = new Vector3(1f, 1f, 1f);
		
		warpCount = 0;
	}
	
	public void ReverseModeStart ()
	{
		// Unlike ReverseResetStatus, this leaves jumpSpeed, scale and warpCount untouched.
		movement.gravity = characterGravity * 0.5f;
		movement.maxFallSpeed = 800;
	}
}
