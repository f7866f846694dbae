/*
 * Runs one racer in a costume derby. CharacterSetting must be called first: it spawns the chosen
 * style prefab as a child at 12 times scale, in lane 0, 1 or 2, on layer 8. While
 * mainManager.derbyStatus is on, Update picks a random action each time the timer passes maxTime,
 * and iTween moves the racer left. Reaching x -130 ends the derby once and reports this racer's
 * lane to CostumeDerbyResult.
 */
using UnityEngine;
using System;

public class DerbyCharacterControl : MonoBehaviour
{
	
	public CharacterManager characterManager;
	public MainManager mainManager;
	
	public GameObject animal;
	public GameObject booster;
	
	public float timer;
	private float maxTime;
	
	public int prevAction;
	public int thisCostumeNum;
	
	
	
	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	
	void Update ()
	{
		if (mainManager.derbyStatus)
		{
			timer = timer + Time.deltaTime;
			// maxTime starts at 0, so the first action is chosen on the first derby frame.
			if (timer >= maxTime)
			{
				timer = 0;
				float thisAct = UnityEngine.Random.Range(0, 100);
				PlayAnimation(thisAct);
			}
		}
		
		if ( transform.position.x <= -130.0f && !mainManager.derbyEndStatus)
		{
			mainManager.derbyStatus = false;
			mainManager.derbyEndStatus = true;
			//CostumeResult
			mainManager.CostumeDerbyResult(thisCostumeNum);
		}
	}
	
	void PlayAnimation(float actionNum)
	{
		// thisAct is an integer from 0 to 99. In 100 rolls, 49 run with the booster for 120 to 199
		// units over 3.068 s, 30 step 20 to 59 units, 10 play motion01 and 11 play motion02 in
		// place.
		if (actionNum > 50)
		{
			if (prevAction != 1)
			{
				prevAction = 1;
			}
			//actionRun
			maxTime = 3.068f;
			animal.animation.CrossFade ("run");
			booster.SetActive(true);
			
			float tmp = UnityEngine.Random.Range(120, 200);
			iTween.MoveBy( this.gameObject, iTween.Hash( "x", -tmp , "time", 3.068f , "easeType","linear"));
		}
		else if (actionNum > 20)
		{
			prevAction = 0;
			//actionStep
			maxTime = 2.07f;
			animal.animation.CrossFade ("step");
			booster.SetActive(false);

			float tmp = UnityEngine.Random.Range(20, 60);
			iTween.MoveBy( this.gameObject, iTween.Hash( "x", -tmp , "time", 2f, "easeType","linear"));
			
		}
		else if (actionNum > 10)
		{
			prevAction = 0;
			//action01

			maxTime = 2.67f;
			animal.animation.CrossFade ("motion01");
			booster.SetActive(false);
			
		}
		else
		{
			prevAction = 0;
			//action02
			maxTime = 2f;
			animal.animation.CrossFade ("motion02");
			booster.SetActive(false);
			
		}
		
				
	}
	
	public void EndDerby()
	{
		iTween.Stop( this.gameObject);
		booster.SetActive(false);
		Destroy(animal.gameObject);
		maxTime = 0;
	}
	
	public void CharacterSetting(int curCharacter, int costumeNum, int lineNum)
	{
		thisCostumeNum = lineNum;
		
		animal = Instantiate(characterManager.character[curCharacter].style[costumeNum].styleCharacter) as GameObject;
		animal.transform.parent = gameObject.transform;
		animal.transform.localScale = new Vector3( 12.0f, 12.0f, 12.0f);
		
		switch (lineNum)
		{
		case 0:
			animal.transform.position = new Vector3( 170, -92f, -550f );
			break;
		case 1:
			animal.transform.position = new Vector3( 170, -22f, -550f );
			break;
		case 2:
			animal.transform.position = new Vector3( 170, 48f, -550f );
			break;
		}
		
		
		SetLayerRecursively(animal, 8);
	}
	
	/// <summary>
	/// Unity layers belong to each object and are not inherited, so layer 8 is set on every object
	/// in the hierarchy.
	/// </summary>
	void SetLayerRecursively(GameObject obj, int newLayer)
	{
		if (null == obj)
		{
			return;
		}
		
		obj.layer = newLayer;
		
		foreach (Transform child in obj.transform)
		{
			if (null == child)
			{
				continue;
			}
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	
	
	
	
}
