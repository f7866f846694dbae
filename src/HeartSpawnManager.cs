/*
 * Spawns one heart-type pickup per SpawnHeart call at a random x inside a window that widens by 5
 * on each side after every call until it reaches about ±200. A roll of 0 to 99 picks the kind:
 * flower and leaves need enough earlier spawns and are excluded in reverse mode, and every other
 * roll falls to a half, large, clear, moving or plain heart.
 */
using UnityEngine;

public class HeartSpawnManager : MonoBehaviour
{
    public SpawnManager spawnManager;
    public GameObject heart;
    public GameObject moveXHeart;
    public GameObject moveYHeart;

    public GameObject halfHeart;
    public GameObject largeHeart;
    public GameObject clearHeart;

    public GameObject flower;
    public GameObject leaves;

    public float minRange;
    public float maxRange;
    
    
    
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
	
    }
	
	public void SpawnHeart(float spawnY, int spawnCount, bool reverseMode)
	{
        GameObject tmpHeart;

        // Float Random.Range includes both ends of the window.
        float attackXX = Random.Range(minRange, maxRange);
        int itemKind = Random.Range(0, 100);

        // Rolls 95 to 99 (5%) give a flower once spawnCount reaches 5; if that fails, those rolls
        // move on to the next checks.
        if (itemKind >= 95 && spawnCount >= 5 && reverseMode == false)
        {
            tmpHeart = Instantiate(flower, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "Flower";
        }
        else if(itemKind >= 90 && spawnCount >= 50 && reverseMode == false)
        {
            // Rolls 90 to 94, and 95 to 99 when the flower is not allowed, give leaves only from
            // spawnCount 50 on.
            tmpHeart = Instantiate(leaves, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "Leaves";
        }
        else if (itemKind >= 75)               
        {
            // Takes 75 to 89 always, and 90 to 99 whenever flower and leaves are not chosen, for
            // example in reverse mode.
            tmpHeart = Instantiate(halfHeart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "Heart";
        }
        else if(itemKind >= 70)
        {
            // Rolls 70 to 74, 5%.
            tmpHeart = Instantiate(largeHeart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "Heart";
        }
        else if (itemKind >= 65)
        {
            // Rolls 65 to 69, 5%.
            tmpHeart = Instantiate(clearHeart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "ClearHeart";
        }
        else if (itemKind >= 58)
        {
            // Rolls 58 to 64 here and 51 to 57 below use the plain heart prefab, told apart from
            // it only by the name they get.
            tmpHeart = Instantiate(heart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "MoveXHeart";
        }
        else if (itemKind >= 51)
        {
            tmpHeart = Instantiate(heart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "MoveYHeart";
        }

        else        
        {
            tmpHeart = Instantiate(heart, new Vector3(attackXX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "Heart";
        }


        // The limit is checked before each step, so an edge can pass ±200 by less than 5; starting
        // at -100 it reaches -200 after 20 calls.
        if(minRange > -200)
            minRange -= 5;
        if(maxRange < 200)
            maxRange += 5;
    }
}
