/*
 * Builds one friend row from its GameObject name, split on slashes into id, name and score, and
 * loads that id's Facebook profile picture into a per-row material. The placeholder texture shows
 * until the download finishes. Pictures 10 pixels wide or narrower fall back to it, and picStatus
 * turns true once a texture is set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class FBListControl : MonoBehaviour
{
	
	public FBLoginManager fbManager;
	
	public GameObject userPicture;
	public string id;
	public Material picMat;
	public Shader shader;
	public UIButton sendMSGBT;
	public Texture2D userTexture;
	public Texture2D nonTexure;
	
	public string userName;
	public TextMesh userNameTxt;
	public SpriteText userScoreTxt;
	public int userNum;
	public string scoreNum;
	
	public string[] userInfo;
	public string thisName;
	
	
	public bool picStatus;
	
	// Use this for initialization
	void Start ()
	{
		
		fbManager = GameObject.Find("FBManager").GetComponent<FBLoginManager>();
		
		
		
		// Each row gets its own Material, so setting mainTexture changes only this row's picture.
		picMat = new Material(shader);
		userPicture.renderer.material = picMat;
		picMat.mainTexture = nonTexure;
		
		thisName = name;
		String[] split = thisName.Split(char.Parse("/"));
		id = split[0];
		userName = split[1];
		scoreNum = split[2];
		
		StartCoroutine(GetPicture());
		
		userScoreTxt.Text = scoreNum;
		userNameTxt.text = userName;
		
	}
	
	IEnumerator GetPicture()
	{
		WWW imgRequest = new WWW("http://graph.facebook.com/" + id + "/picture");
		yield return imgRequest;
		userTexture = imgRequest.texture;
		
		if (userTexture.width <= 10 || userTexture == null)
		{
			userTexture = nonTexure;
		}
		
		picMat.mainTexture = userTexture;
		picStatus = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
	}
	
	
	
	
	public void SendMSG()
	{
		fbManager.SendMSG();
	}
	
	
	
	
	
	
	
	
	
}
