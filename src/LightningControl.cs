/*
 * Runs a lightning strike of about four seconds: LightningON flags the mode and starts a coroutine
 * that darkens the sky, flashes a thunder effect in one of three lanes, then shows the bolt with a
 * sound and brightens again. The sky tint and overlay fade through iTween callbacks into
 * BlackProcess, which reads lightningStatus to choose the fade's direction.
 */
using UnityEngine;
using System.Collections;

public class LightningControl : MonoBehaviour {

	public bool lightningStatus;

	public ParticleSystem thunderEffect;
	public GameObject lightning;
	public SoundManager soundManager;

	/// <summary>
	/// True from LightningON until the coroutine's last step, about four seconds later.
	/// </summary>
	public bool lightningModeStatus;

	// Use this for initialization
	void Start () {
	
		lightningModeStatus = false;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void LightningON()
	{
		lightningModeStatus = true;
		StartCoroutine(LightningProcess());
	}

	IEnumerator LightningProcess()
	{
		// Integer Random.Range excludes its top, so pos is 0, 1 or 2, giving x of -140, 0 or 140.
		int pos = Random.Range(0,3);
		switch (pos) {
		case 0:
			thunderEffect.gameObject.transform.position = new Vector3 (-140f, thunderEffect.gameObject.transform.position.y, thunderEffect.gameObject.transform.position.z);
			break;
		case 1:
			thunderEffect.gameObject.transform.position = new Vector3 (0f, thunderEffect.gameObject.transform.position.y, thunderEffect.gameObject.transform.position.z);
			break;
		case 2:
			thunderEffect.gameObject.transform.position = new Vector3 (140f, thunderEffect.gameObject.transform.position.y, thunderEffect.gameObject.transform.position.z);
			break;
		}

		// Must be set before LightningCloudON, since BlackProcess checks it on every tween step.
		lightningStatus = false;
		LightningCloudON ();

		yield return new WaitForSeconds (1f);

		thunderEffect.Play();
		yield return new WaitForSeconds (0.5f);
		thunderEffect.Play();
		yield return new WaitForSeconds (0.5f);
		thunderEffect.Play();
		yield return new WaitForSeconds (0.5f);

		soundManager.PlayGameSE(18);
		lightning.SetActive(true);

		yield return new WaitForSeconds (0.5f);
		lightning.SetActive(false);

		lightningStatus = true;
		LightningCloudON ();

		yield return new WaitForSeconds (1f);

		lightningModeStatus = false;
	}

	void LightningCloudON()
	{
		iTween.ValueTo(gameObject, iTween.Hash("time",1f,"from", 0f, "to",0.5f, "easetype", iTween.EaseType.linear, "onupdate", "BlackProcess"));
	}

	void BlackProcess(float amount)
	{
		if (!lightningStatus) {
			// amount runs from 0 to 0.5 over one second; at 0.25 the tint is 0.25 and the overlay
			// alpha 0.5.
			RenderSettings.skybox.SetColor ("_Tint", new Color (0.5f - amount, 0.5f - amount, 0.5f - amount, 0.5f));
			gameObject.renderer.material.color = new Color (0.25f, 0.25f, 0.25f, 0f + amount * 2f);
		} else {
			RenderSettings.skybox.SetColor("_Tint", new Color (0f + amount, 0f + amount, 0f + amount, 0.5f));
			gameObject.renderer.material.color = new Color (0.25f, 0.25f, 0.25f, 1f - amount * 2f);
		}

	}
}
