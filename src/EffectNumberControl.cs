/*
 * Floats a spawned number effect: it fades to transparent while rising 100 units over one second,
 * then destroys itself once both one-second iTween tweens have run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectNumberControl : MonoBehaviour
{
	
	
	// Use this for initialization
	void Start ()
	{
		StartCoroutine( EffectNumberProcess());
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	IEnumerator EffectNumberProcess()
	{
		iTween.FadeTo( gameObject, iTween.Hash( "alpha", 0f, "time", 1f, "easeType","linear"));
		
		iTween.MoveBy( this.gameObject, iTween.Hash( "y", 100f , "time", 1f , "easeType","linear"));
		
		yield return new WaitForSeconds(1.0f);
		
		Destroy(this.gameObject);
	}
	
}
