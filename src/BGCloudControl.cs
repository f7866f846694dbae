/*
 * Keeps a background cloud layer near the player by jumping it 2560 units at a time. While
 * climbing, it moves up once the player is more than 1280 above it; once fallDown is set, it moves
 * down once the player is more than 1280 below it.
 */
using UnityEngine;

public class BGCloudControl : MonoBehaviour
{
	public Transform playerPos;
	public GameManager gameManager;
	public GameObject[] bgCloudFront;
	public GameObject[] bgCloudBack;
	public Texture2D[] bgCloudFrontTexture;
	public Texture2D[] bgCloudBackTexture;
	public Material bgCloudFrontMat;
	public Material bgCloudBackMat;
	
	
	
	
	
	
	// Use this for initialization
	void Start ()
	{
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (gameManager.fallDown != true)
		{  
			if ( playerPos.position.y - 1280 > transform.position.y )
			{
				transform.position = transform.position + Vector3.up * 2560;    
			}
			
			
		}
		else
		{
			if ( playerPos.position.y + 1280 < transform.position.y )
			{
				transform.position = transform.position - Vector3.up * 2560;    
				
			}
			
		}
		
		
	}
	
	public void BGCloudSetting(int randomBG)
	{
		// Indices 0 to 3 are used, so both arrays need four entries; a randomBG outside 0 to 3
		// hides every pair.
		for (int i = 0; i < 4; i++)
		{
			
			if (i == randomBG)
			{
				bgCloudFront[i].SetActive(true);
				bgCloudBack[i].SetActive(true);
			}
			else
			{
				bgCloudFront[i].SetActive(false);
				bgCloudBack[i].SetActive(false);
				
			}
		}
	}
	
	
	
	
	
	
	
}
