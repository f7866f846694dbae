/*
 * Runs the intro. It stores a language flag, widens the orthographic camera on narrow screens,
 * then plays a timed sequence: a logo pop with sound, a shake with an effect, then a loading
 * object. Finally it starts loading the Main scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class IntroControl : MonoBehaviour 
{
	public int cameraSize;

	public GameObject loading;
	public GameObject logo;
	public GameObject introEffect;

	public SoundManager soundManager;
	
	void Awake () 
	{
	
	}
	
	void Start () 
	{
		if (Application.systemLanguage.ToString ().Equals ("Korean") == true) 
		{
			// Korean stores 0 and every other language stores 1.
			PlayerPrefs.SetInt("Korean", 0);
			print ("Language : Korean");
		}
		
		else 
		{
			PlayerPrefs.SetInt("Korean", 1);
			print ("Language : English");
		}
		
		// At 720×1280 the ratio is 562.5, so the size becomes 1280*480/720 (integer division gives
		// 853) * 0.5 = 426.5.
		float ratio = (((float)Screen.width / (float)Screen.height) * 1000);
		
		if (ratio < 667)
			Camera.mainCamera.orthographicSize = Screen.height * 480 / Screen.width * 0.5f;
		
		StartCoroutine (Loading ());
	}
	
	IEnumerator Loading ()
	{
		yield return new WaitForSeconds (1);
		soundManager.PlayGameSE(7);
		logo.SetActive (true);

		iTween.ScaleTo(logo, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f,"easeType","easeInOutExpo"));

		yield return new WaitForSeconds (1);
		soundManager.PlayGameSE(0);
		introEffect.SetActive (true);

		iTween.ShakeRotation (logo, iTween.Hash ("amount", new Vector3 (0, 0, 30), "time", 0.5f));

		yield return new WaitForSeconds (1);

		Instantiate (loading, new Vector3 (0, 0, -400), Quaternion.identity);

		Application.LoadLevelAsync ("Main");
	}

	void Update () 
	{
	
	}
}
