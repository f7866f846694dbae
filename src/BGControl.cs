/*
 * Spawns ivy decorations ahead of the climbing player and parents each one under this object.
 * Update tracks two next-spawn heights. A big ivy goes every 740 units from -240, and a random
 * small ivy every 1800 to 3599 units from 400, each once the player is within 1200 units below
 * that height. SpawnSmallIvy reads the shared spawnSmallY, so it must run before that height is
 * advanced.
 */
using UnityEngine;
using System;

public class BGControl : MonoBehaviour
{
	public Transform playerPos;
	
	public GameObject ivyBig;
	public GameObject ivySmallRight1;
	public GameObject ivySmallRight2;
	public GameObject ivySmallRight3;
	public GameObject ivySmallRight4;
	public GameObject ivySmallRight5;
	public GameObject ivySmallLeft1;
	public GameObject ivySmallLeft2;
	public GameObject ivySmallLeft3;
	public GameObject ivySmallLeft4;
	public GameObject ivySmallLeft5;
	
	
	private float spawnBigY = -240.0f;
	private float spawnSmallY = 400.0f;
	
	public GameObject tmp;
	
	
	
	
	
	// Use this for initialization
	void Start ()
	{
	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Example: with spawnBigY at -240, a player at y -1440 or higher triggers a spawn at -240,
		// and the next target becomes 500. At most one spawn happens per frame, so a large jump
		// catches up over several frames.
		if (spawnBigY-1200 <= playerPos.position.y)
		{
			tmp = Instantiate(ivyBig, new Vector3(0, spawnBigY, 50.0f) , Quaternion.identity)as GameObject;
			tmp.transform.parent = transform;
			spawnBigY = spawnBigY + (740);
		}
		
		if (spawnSmallY-1200 <= playerPos.position.y)
		{
			
			// Integer Range excludes its maximum, giving kinds 0 to 9. Kinds 4 and 9 both place
			// ivySmallLeft5 at the center, tilted by up to 20 degrees either way.
			int rn = UnityEngine.Random.Range(0, 10);
			SpawnSmallIvy(rn);
			
			// Integer Range excludes 3600, so the gap runs from 1800 to 3599 units.
			spawnSmallY = spawnSmallY + (UnityEngine.Random.Range(1800,3600));
			
			
		}   
		
	}
	void SpawnSmallIvy(int spawnKind)
	{
		float thisRos = UnityEngine.Random.Range(-20f, 20f);
		switch (spawnKind)
		{
			
		case 0:
			tmp = Instantiate(ivySmallRight1, new Vector3(200.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 1:
			tmp = Instantiate(ivySmallRight2, new Vector3(190.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 2:
			tmp = Instantiate(ivySmallRight3, new Vector3(210.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 3:
			tmp = Instantiate(ivySmallRight4, new Vector3(120.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 4:
			tmp = Instantiate(ivySmallLeft5, new Vector3(0.0f, spawnSmallY, 70.0f) , Quaternion.Euler(0,0, 0 + thisRos))as GameObject;
			break;
		case 5:
			tmp = Instantiate(ivySmallLeft1, new Vector3(-200.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;		   
		case 6:
			tmp = Instantiate(ivySmallLeft2, new Vector3(-190.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 7:
			tmp = Instantiate(ivySmallLeft3, new Vector3(-210.0f, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 8:
			tmp = Instantiate(ivySmallLeft4, new Vector3(-120, spawnSmallY, 70.0f) , Quaternion.identity)as GameObject;
			break;
		case 9:
			tmp = Instantiate(ivySmallLeft5, new Vector3(0.0f, spawnSmallY, 70.0f) , Quaternion.Euler(0,0, 0 + thisRos))as GameObject;
			break;
			
		}
		tmp.transform.parent = transform;
	}
	
	
}
