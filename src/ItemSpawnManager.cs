/*
 * Spawns one obstacle or pickup per call, choosing by a 0 to 99 roll through fixed bands.
 * SpawnItem serves the normal run: a condor, clouds, a balloon, a UFO, three poisons and two wings
 * appear at a random x, while the lowest 20 rolls only bring a meteor or lightning once spawnY is
 * at least 10000, lightning mode is off and gameManager.feverAmount is below 95, and otherwise
 * spawn nothing. ReverseSpawnItem serves reverse mode with small leaves and an occasional gold
 * wing. The most recently created object stays in tmpHeart.
 */
using UnityEngine;

public class ItemSpawnManager : MonoBehaviour
{
    public SpawnManager spawnManager;
    public GameManager gameManager;

    public GameObject condor;
    public GameObject cloud;
    public GameObject cloudThunder;
    public GameObject smallLeaves;
    public GameObject balloon;
    public GameObject ufo;

    public GameObject redPoison;
    public GameObject blackPoison;
    public GameObject bluePoison;

    public GameObject goldWing;
    public GameObject grayWing;
    public GameObject bomb;

    public GameObject meteor0;
    public GameObject meteor1;

    /// <summary>
    /// Its lightningModeStatus gates meteors and lightning in SpawnItem.
    /// </summary>
    public LightningControl lightning;

    /// <summary>
    /// Overwritten by every spawn from either method.
    /// </summary>
    public GameObject tmpHeart;

    public float spawnX;
    public int itemKind;

    void Start()
    {

    }
    
    void Update()
    {

    }

    public void SpawnItem(float spawnY)
    {
        // Float range, both ends included.
        spawnX = Random.Range(-200.0f, 200.0f);
        itemKind = Random.Range(0, 100);

        // Bands from the top: condor 90 to 99, cloud 80 to 89, thunder cloud 68 to 79, balloon 60
        // to 67, UFO 55 to 59, red poison 49 to 54, black 43 to 48, blue 37 to 42, gold wing 25 to
        // 36, gray wing 20 to 24.
        if(itemKind >= 90)
        {
            // The condor and clouds sit at z -5, the balloon and UFO at -1, and the rest at 0.
            tmpHeart = Instantiate(condor, new Vector3(spawnX, spawnY, -5), Quaternion.identity) as GameObject;
            tmpHeart.name = "Condor";
        }
        
        else if (itemKind >= 80)
        {
            tmpHeart = Instantiate(cloud, new Vector3(spawnX, spawnY, -5), Quaternion.identity) as GameObject;
            tmpHeart.name = "Cloud";
        }

        else if (itemKind >= 68)
        {
            tmpHeart = Instantiate(cloudThunder, new Vector3(spawnX, spawnY, -5), Quaternion.identity) as GameObject;
            tmpHeart.name = "CloudThunder";
        }

        else if (itemKind >= 60)
        {
            tmpHeart = Instantiate(balloon, new Vector3(spawnX, spawnY, -1), Quaternion.identity) as GameObject;
            tmpHeart.name = "Balloon";
        }

        else if (itemKind >= 55)
        {
            tmpHeart = Instantiate(ufo, new Vector3(spawnX, spawnY, -1), Quaternion.identity) as GameObject;
            tmpHeart.name = "UFO";
        }

        else if (itemKind >= 49)
        {
            tmpHeart = Instantiate(redPoison, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "RedPoison";
        }

        else if (itemKind >= 43)
        {
            tmpHeart = Instantiate(blackPoison, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "BlackPoison";
        }

        else if (itemKind >= 37)
        {
            tmpHeart = Instantiate(bluePoison, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "BluePoison";
        }

        else if (itemKind >= 25)
        {
            tmpHeart = Instantiate(goldWing, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "GoldWing";
        }

        else if (itemKind >= 20)
        {
            tmpHeart = Instantiate(grayWing, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "GrayWing";
        }

        else if (itemKind >= 10 && spawnY >= 10000 && lightning.lightningModeStatus == false && gameManager.feverAmount < 95)
        {
            // 0 or 1, so exactly one of the two branches below runs.
            int meteorKind = Random.Range(0, 2);
            Vector3 meteorPos;

            if (meteorKind == 0)
            {
                // Starts at x 500, between 1000 and 1799 above spawnY; gameManager.MeteorAppear
                // gets the same position with index 0.
                meteorPos = new Vector3(500, spawnY + Random.Range(1000, 1800), 0);

                tmpHeart = Instantiate(meteor0, meteorPos, Quaternion.identity) as GameObject;
                tmpHeart.name = "Meteor0";
                gameManager.MeteorAppear(0, meteorPos);
            }

            if (meteorKind == 1)
            {
                // Mirror of kind 0 at x -500, reported with index 1.
                meteorPos = new Vector3(-500, spawnY + Random.Range(1000, 1800), 0);

                tmpHeart = Instantiate(meteor1, meteorPos, Quaternion.identity) as GameObject;
                tmpHeart.name = "Meteor1";
                gameManager.MeteorAppear(1, meteorPos);
            }

        }

        else if (itemKind >= 0 && spawnY >= 10000 && lightning.lightningModeStatus == false && gameManager.feverAmount < 95)
        {
            // Reached by rolls 0 to 9 under the same spawnY, lightning and fever conditions as
            // meteors, and reported to MeteorAppear as index 2 with Vector3.zero.
            lightning.LightningON();
            gameManager.MeteorAppear(2, Vector3.zero);
        }
    }

    public void ReverseSpawnItem(float spawnY, int reverseHeartCount)
    {
        // Integer range, -190 to 189; only the gold wing uses it.
        spawnX = Random.Range(-190, 190);
        itemKind = Random.Range(0, 100);

        // A 5% chance, and only once reverseHeartCount is 40 or more.
        if (itemKind >= 95 && reverseHeartCount >= 40)
        {
            tmpHeart = Instantiate(goldWing, new Vector3(spawnX, spawnY, 0), Quaternion.identity) as GameObject;
            tmpHeart.name = "GoldWing";
        }

        else
        {
            // Leaves ignore spawnX and take their own wider x of -240 to 239, at z -3.
            tmpHeart = Instantiate(smallLeaves, new Vector3(Random.Range(-240, 240), spawnY, -3), Quaternion.identity) as GameObject;
            tmpHeart.name = "Leaves";
        }
    }
   
}
