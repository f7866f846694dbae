/*
 * Drives an idle menu character: CharacterSetting builds the animal model for this object's name
 * and costume, then Update picks a random action once the last one's time runs out. Walking and
 * running first choose a facing from the current x, then PlayAnimation crossfades the clip, tweens
 * the object and sets the wait before the next pick. The fly clip started by StartPlay halts these
 * picks while it plays.
 */
using UnityEngine;

public class MainCharacterControl : MonoBehaviour {

	public float timer = 0f;
	/// <summary>
	/// Replaced by each clip's duration in PlayAnimation, so a new pick does not cut a clip short.
	/// </summary>
	private float maxTime = 2f;
	/// <summary>
	/// True means the model has positive x scale and moves toward negative x.
	/// </summary>
	public bool direction = false;
	public int prevAction = 0;

	public CharacterManager characterManager;
	public int characterNum = 0;

	public GameObject animal = null;

	public bool characterSettingStatus = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(characterSettingStatus)
		{
		timer += Time.deltaTime;

		// Nothing is picked while "fly" plays, so StartPlay's clip is never interrupted.
		if(timer >= maxTime && !animal.animation.IsPlaying("fly"))
			{
			timer = 0f;

				// Ranges from 0 to 5, one for each case in PlayAnimation.
				int nextNum = Random.Range(0,6);
			// Stops the same action repeating twice: a repeat steps down one, and 0 becomes 1.
			if (nextNum == prevAction) {
				// Example: prevAction 3 and a roll of 3 give 2.
				if (nextNum != 0) {
					nextNum--;
				} else {
					nextNum++;
				}
			}
			prevAction = nextNum;
			if (nextNum == 2 || nextNum == 3) {
				RandomDirection (nextNum);
			}
			PlayAnimation(nextNum);

			}
		}
	}

	public void CharacterSetting()
	{
		if (animal != null)
		{
			Destroy(animal.gameObject);
		}

		// Later characters sit higher and further back (z from 400 to 700), and Pony, Pig and Cow
		// are scaled to 0.92, 0.84 and 0.76.
		if (name == "Sheep") {
			characterNum = PlayerPrefs.GetInt ("CostumeStyle0");
			animal = Instantiate (characterManager.character [0].style [characterNum].styleCharacter) as GameObject;
			animal.transform.position = new Vector3 (transform.position.x, -230f, 400f);
			animal.transform.parent = gameObject.transform;
		} else if(name == "Pony") {
			characterNum = PlayerPrefs.GetInt ("CostumeStyle1");
			animal = Instantiate (characterManager.character [1].style [characterNum].styleCharacter) as GameObject;
			animal.transform.position = new Vector3 (transform.position.x, -190f, 500f);
			animal.transform.parent = gameObject.transform;
			transform.localScale = new Vector3(0.92f,0.92f,0.92f);
		}else if(name == "Pig") {
			characterNum = PlayerPrefs.GetInt ("CostumeStyle2");
			animal = Instantiate (characterManager.character [2].style [characterNum].styleCharacter) as GameObject;
			animal.transform.position = new Vector3 (transform.position.x, -150f, 600f);
			animal.transform.parent = gameObject.transform;
			transform.localScale = new Vector3(0.84f,0.84f,0.84f);
			// Pig and Cow start facing the positive-x-scale way.
			direction = true;
			animal.transform.localScale = new Vector3(12,12,40);
		}else if(name == "Cow") {
			characterNum = PlayerPrefs.GetInt ("CostumeStyle3");
			animal = Instantiate (characterManager.character [3].style [characterNum].styleCharacter) as GameObject;
			animal.transform.position = new Vector3 (transform.position.x, -110f, 700f);
			animal.transform.parent = gameObject.transform;
			transform.localScale = new Vector3(0.76f,0.76f,0.76f);
			direction = true;
			animal.transform.localScale = new Vector3(12,12,40);
		}

		// Update and CharacterSelect do nothing until this flag is set.
		characterSettingStatus = true;
	}

	void RandomDirection(int actionNum)
	{
		// rand is 0 one time in three; that case prefers facing true and the others prefer false,
		// unless the object is already past the bound on that side.
		int rand = Random.Range (0,3);

		switch(actionNum)
		{
		case 2:
			if(rand == 0)
			{
				// Step bounds are ±150 and run bounds ±100; at x = 160 a non-zero rand still turns
				// the step toward negative x.
				if(transform.position.x > -150)
				{
					direction = true;
					animal.transform.localScale = new Vector3(12,12,40);
				} else {
					direction = false;
					animal.transform.localScale = new Vector3(-12,12,40);
				}
			} else {
				if(transform.position.x < 150)
				{
					direction = false;
					animal.transform.localScale = new Vector3(-12,12,40);
				} else {
					direction = true;
					animal.transform.localScale = new Vector3(12,12,40);
				}
			}
			break;
		case 3:
			if(rand == 0)
			{
				if(transform.position.x > -100)
				{
					direction = true;
					animal.transform.localScale = new Vector3(12,12,40);
				} else {
					direction = false;
					animal.transform.localScale = new Vector3(-12,12,40);
				}
			} else {
				if(transform.position.x < 100)
				{
					direction = false;
					animal.transform.localScale = new Vector3(-12,12,40);
				} else {
					direction = true;
					animal.transform.localScale = new Vector3(12,12,40);
				}
			}
			break;
		}
	}
	
	void PlayAnimation(int actionNum)
	{
		switch(actionNum)
		{
		case 0:
			// Each maxTime matches its clip's length, and step and run tween across that time: 30
			// units in 2 s, 80 units in 3.068 s.
			maxTime = 3.94f;
			animal.animation.CrossFade("normal01");
			break;
		case 1:
			maxTime = 3.94f;
			animal.animation.CrossFade("normal02");
			break;
		case 2:
			maxTime = 2.07f;
			animal.animation.CrossFade("step");
			if(!direction)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", 30, "time", 2f, "easeType", "linear"));
			}
			if(direction)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", -30, "time", 2f, "easeType", "linear"));
			}
			break;
		case 3:
			maxTime = 3.068f;
			animal.animation.CrossFade("run");
			if(!direction)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", 80, "time", 3.068f, "easeType", "linear"));
			}
			if(direction)
			{
				iTween.MoveBy(gameObject, iTween.Hash("x", -80, "time", 3.068f, "easeType", "linear"));
			}
			break;
		case 4:
			maxTime = 2.67f;
			animal.animation.CrossFade("motion01");
			break;
		case 5:
			maxTime = 2f;
			animal.animation.CrossFade("motion02");
			break;
		}


	}

	public void CharacterSelect()
	{
		if (!characterSettingStatus){
			return;
		}

		animal.animation.Play ("motion01");
	}

	public void StartPlay()
	{
		animal.animation.Play ("fly");
	}

	/// <summary>
	/// Rebuilds the model from the current costume preference.
	/// </summary>
	public void CostumeChange()
	{
		CharacterSetting ();
	}
}
