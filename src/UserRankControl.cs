/*
 * Shows a user's profile picture on this object's material. PictureChange first shows the fallback
 * texture, then restarts a download of the Graph picture for the new id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UserRankControl : MonoBehaviour {
	public Texture2D userTexture;
	public Texture2D nonTexure;

	public string id;
	// Use this for initialization
	void Start () {
		
	}
	
	IEnumerator GetPicture()
	{
		WWW imgRequest = new WWW("http://graph.facebook.com/" + id + "/picture");
		yield return imgRequest;
		userTexture = imgRequest.texture;

		// A width of 10 or less is treated as no usable picture, and the fallback texture is used
		// instead.
		if (userTexture.width <= 10) {
						userTexture = nonTexure;
		}

		this.gameObject.renderer.material.mainTexture = userTexture;
	}
	// Update is called once per frame
	void Update () {
		
	}


	public void PictureChange(string userId)
	{

		userTexture = nonTexure;
		this.gameObject.renderer.material.mainTexture = userTexture;
		id = userId;

		// Stopping by name before starting again means an earlier request for a previous id is
		// abandoned. The string form is needed so StopCoroutine can find it.
		StopCoroutine("GetPicture");
		StartCoroutine("GetPicture");

	}
}
