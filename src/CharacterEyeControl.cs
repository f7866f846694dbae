/*
 * Animates blinking on a sprite sheet of 4 by 8 cells, starting on the top-left cell. Each frame
 * not mid-blink has a 1 in 100 chance (integer 0 to 99, only 99 passes) to show the next row down
 * for 0.1 seconds. eyeStatus blocks a new blink until the coroutine restores the open frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class CharacterEyeControl : MonoBehaviour
{
	public bool eyeStatus;
	
	
	// Use this for initialization
	void Start ()
	{
		eyeStatus = false;
		gameObject.renderer.material.SetTextureScale("_MainTex", new Vector2(0.25f, 0.125f));
		gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.875f));
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!eyeStatus)
		{
			float blinkChance = UnityEngine.Random.Range(0, 100);
			if (blinkChance >= 99)
			{
				eyeStatus = true;
				StartCoroutine(EyeClose());
			}
		}
	}
	
	IEnumerator EyeClose()
	{
		gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.75f));
		
		yield return new WaitForSeconds(0.1f);
		
		gameObject.renderer.material.SetTextureOffset("_MainTex", new Vector2(0f, 0.875f));
		eyeStatus = false;
	}
	
}
