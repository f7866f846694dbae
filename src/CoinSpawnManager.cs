/*
 * Places one randomly chosen coin prefab at a random x between minRange and maxRange at the
 * requested height. After each spawn it widens that x range by 10 on each side, until each bound
 * reaches 200 in size.
 */
using UnityEngine;


public class CoinSpawnManager : MonoBehaviour
{
	
	public SpawnManager spawnManager;
	
	public GameObject coin;
	public GameObject goldCoin;
	public GameObject largeGoldCoin;
	
	public float minRange;
	public float maxRange;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	
	
	public void SpawnCoin(float spawnY)
	{
		float ran = Random.Range (minRange, maxRange);
		
		// Values 10 to 99 (90 of 100) give coin, 7 to 9 give goldCoin, and 0 to 6 give
		// largeGoldCoin.
		int randomItem = Random.Range (0, 100);
		
		if (randomItem >= 10) {
		
				Instantiate (coin, new Vector3 (ran, spawnY, 0.0f), Quaternion.identity);

				
		} else if (randomItem >= 7) {
				
				Instantiate (goldCoin, new Vector3 (ran, spawnY, 0.0f), Quaternion.identity);
				
		} else if (randomItem >= 0) {
				
				Instantiate (largeGoldCoin, new Vector3 (ran, spawnY, 0.0f), Quaternion.identity);
			

		}
		
		
		// Each bound stops only after it passes the limit. For example, -195 steps to -205 and
		// then stays there.
		if (minRange > -200f) {
			minRange -= 10f;
		}
		if (maxRange < 200f) {
			maxRange += 10f;
		}

	}
		
}
