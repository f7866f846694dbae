/*
 * Shows a random tip on the loading screen and bobs three piyo objects in a staggered wave.
 */
using UnityEngine;
using System.Collections;

public class LoadingControl : MonoBehaviour {

	public GameObject[] piyo;

	public TextMesh tipTxt;
	public TextManager textManager;
	public TextManager textManagerEng;

	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt ("Korean") == 1)
		{
			textManager = textManagerEng;
		}

		// Yields 0 to 20, so tipText needs at least 21 entries.
		int textNum = Random.Range(0, 21);
		tipTxt.text = textManager.tipText [textNum];

		StartCoroutine (StartLoading ());
	}

	IEnumerator StartLoading()
	{
		iTween.MoveBy (piyo [0], iTween.Hash ("y",10f, "time", 0.3f, "loopType", "pingPong"));

		// Each start is offset by half the 0.3-second tween, so the three bounce out of step.
		yield return new WaitForSeconds (0.15f);
		iTween.MoveBy (piyo [1], iTween.Hash ("y",10f, "time", 0.3f, "loopType", "pingPong"));

		yield return new WaitForSeconds (0.15f);
		iTween.MoveBy (piyo [2], iTween.Hash ("y",10f, "time", 0.3f, "loopType", "pingPong"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
