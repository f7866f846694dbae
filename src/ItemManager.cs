/*
 * Spawns hearts, coins, preset heart-and-coin formations and pooled special objects in a rising
 * column ahead of the player. Update compares the next spawn height, spawnY, with the player's y.
 * While that height is within preSpawnRange, it rolls a number that ItemSpawnKind maps to
 * SpawnHeart, SpawnCoin, SpawnPattern or SpawnItem. Each spawner places its objects relative to
 * spawnY and then raises it, so spawnY is the shared cursor that keeps entries from overlapping.
 * spawnStatus picks the roll range: it climbs from 0 to 1 to 2 as spawnCount grows, and
 * FeverSpawnStart and FeverSpawnEnd set it from outside.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
    /// <summary>
    /// Phase selector read by Update: 0 spawns only hearts, 1 rolls 20 to 99, and 2 rolls 0 to 99.
    /// Any other value, such as the 14 set by FeverSpawnStart, matches no case in Update, so
    /// nothing is spawned from there until the value changes back.
    /// </summary>
    public int spawnStatus;

    /// <summary>
    /// Prefabs passed to Instantiate for each single heart or coin and for each formation cell, so
    /// every spawn is a new instance, unlike the special objects below.
    /// </summary>
    public GameObject heartPrefab;
    public GameObject moveXHeartPrefab;
    public GameObject moveYHeartPrefab;
    public GameObject halfHeartPrefab;
    public GameObject clearHeartPrefab;
    public GameObject fakeHeartPrefab;
    public GameObject coinPrefab;
    public GameObject goldCoinPrefab;
    public GameObject[] heart;
    public GameObject[] moveXHeart;
    public GameObject[] moveYHeart;
    public GameObject[] halfHeart;
    public GameObject[] clearHeart;
    public GameObject[] fakeHeart;
    public GameObject[] coin;
    public GameObject[] goldCoin;
    public GameObject feverCoin;
    public GameObject feverGoldCoin;
    /// <summary>
    /// Single scene objects reused by SpawnItem. It activates one and moves it, so picking the same
    /// kind again relocates the existing object instead of adding another.
    /// </summary>
    public GameObject condor;
    public GameObject cloud;
    public GameObject leaves;
    public GameObject flower;
    public GameObject balloon;
    public GameObject ufo;
    public GameObject redPoison;
    public GameObject blackPoison;
    public GameObject bluePoison;
    public GameObject goldWing;
    public GameObject grayWing;
    public GameObject bomb;
    /// <summary>
    /// Horizontal position of the next single heart, coin or special object, drawn fresh between
    /// minRange and maxRange before each use.
    /// </summary>
    private float spawnX;
    /// <summary>
    /// World y of the next spawn. Each spawner adds its own height to it, so it only grows:
    /// starting at -80, the first single heart lands at -80 and the next at -30.
    /// </summary>
    private float spawnY = -80f;
    /// <summary>
    /// Lookahead distance: Update keeps spawning while spawnY is no more than 1200 units above the
    /// player's y.
    /// </summary>
    private float preSpawnRange = 1200;
    /// <summary>
    /// Horizontal bounds for single spawns. Both start at 0, so the first heart is at x 0. They
    /// then widen by 10 per heart or coin until they reach -200 and 200.
    /// </summary>
    private float minRange;
    private float maxRange;
    /// <summary>
    /// Count of hearts and coins spawned, capped at 21 by the &lt;= 20 checks. Update uses 10 and
    /// 20 as the thresholds for moving spawnStatus to 1 and then 2; patterns and special objects do
    /// not add to it.
    /// </summary>
    public int spawnCount;
    /// <summary>
    /// Roll handed to ItemSpawnKind; because it is a field, the last roll stays readable after the
    /// call.
    /// </summary>
    public int spawnKind;
    /// <summary>
    /// Per-cell choice inside SpawnPatternProcess. It holds either a random 0 to 9, where 9 means
    /// coin, or the fixed flag from a table's third column.
    /// </summary>
    public int patternItem;
    /// <summary>
    /// Spawns since the last special object. SpawnItem is reachable only once this is at least 20,
    /// and that branch resets it to 0.
    /// </summary>
    public int spawnHeartCount;
    public GameObject tmpHeart;
    public int heartKind;
    public int itemKind;
    public int coinKind;
    public int patternKind;
    public int patternItemNum;
    public int patternItemMax;
    /// <summary>
    /// Sideways offset added to the formations that can shift. SpawnPattern sets it just before
    /// handing those kinds to SpawnPatternProcess.
    /// </summary>
    public float patternStartPos;
    /// <summary>
    /// Must be assigned before the first Update, since every frame reads its y.
    /// </summary>
    public Transform playerPos;

    /// <summary>
    /// Formation tables. Each row is an x offset from x 0 and a y offset above spawnY, listed in
    /// spawn order. A table must have at least as many rows as the maxNum SpawnPattern passes for
    /// it, or the loop reads past the end and throws IndexOutOfRangeException.
    /// </summary>
    public float[,] smallSPatPos = new float[,] { { 0, 0 }, { 60, 50 }, { 110, 100 }, { 150, 150 }, { 180, 200 }, { 200, 250 }, { 180, 300 }, { 150, 350 }, { 110, 400 }, { 60, 450 },
                                                    { 0, 500 }, { -60, 550 }, { -110, 600 }, { -150, 650 }, { -180, 700 }, { -200, 750 }, { -180, 800 }, { -150, 850 }, { -110, 900 }, { -60, 950 }, { 0, 1000 } };
    public float[,] largeSPatPos = new float[,] { { 0, 0 }, { 49, 50 }, { 88, 100 }, { 116, 150 }, { 140, 200 }, { 160, 250 }, { 176, 300 }, { 188, 350 }, { 196, 400 }, { 200, 450 }, { 196, 500 }, { 188, 550 }, { 176, 600 }, 
                                                    { 160, 650 }, { 140, 700 }, { 116, 750 }, { 88, 800 }, { 49, 850 }, { 0, 900 }, { -49, 950 }, { -88, 1000 }, { -116, 1050 }, { -140, 1100 }, { -160, 1150 }, { -176, 1200 }, { -188, 1250 }, 
                                                    { -196, 1300 }, { -200, 1350 }, { -196, 1400 }, { -188, 1450 }, { -176, 1500 }, { -160, 1550 }, { -140, 1600 }, { -116, 1650 }, { -88, 1700 }, { -49, 1750 }, { 0, 1800 }};
    /// <summary>
    /// Rows here carry a third value, 1 for coin and 0 for heart, so this ring's centre cell at (0,
    /// 50) is always a coin rather than a random pick.
    /// </summary>
    public float[,] circlePatPos = new float[,] { { 0, 0, 0 }, { -34.4f, 14.2f, 0 }, { 34, 14.2f, 0 }, { -50, 50, 0 }, { 0, 50, 1 }, { 50, 50, 0 }, { -34.4f, 85.6f, 0 }, 
                                                    { 34.4f, 85, 0 }, { 0, 100, 0 } };
    public float[,] arcPatPos = new float[,] { { -74, 0 }, { -40, 16.3f }, { 0, 21 }, { 40, 16.3f }, { 74, 0 }, { -104, 38.6f }, { -55.5f, 62.5f }, { 0, 71 }, { 55.5f, 62.5f }, { 104, 38.6f }, { -132.5f, 78 },
                                                    { -69, 109 }, { 0, 121 }, { 69, 109 }, { 132.5f, 78 }, { -160, 116 }, { -85, 156 }, { 0, 171 }, { 85, 156 }, { 160, 116 } };
    /// <summary>
    /// Same three-column layout as circlePatPos: a 3 by 3 grid whose middle cell is flagged as the
    /// coin.
    /// </summary>
    public float[,] squarePatPos = new float[,] { { -50, 0, 0 }, { 0, 0, 0 }, { 50, 0, 0 }, { -50, 50, 0 }, { 0, 50, 1 }, { 50, 50, 0 }, { -50, 100, 0 }, { 0, 100, 0 }, { 50, 100, 0 } };
    public float[,] line1PatPos = new float[,] { { -200, 0 }, { -150, 0 }, { -100, 0 }, { -50, 0 }, { 0, 0 }, { 50, 0 }, { 100, 0 }, { 150, 0 }, { 200, 0 } };
    public float[,] line3PatPos = new float[,] { { -200, 0 }, { -150, 0 }, { -100, 0 }, { -50, 0 }, { 0, 0 }, { 50, 0 }, { 100, 0 }, { 150, 0 }, { 200, 0 }, { -200, 50 }, { -150, 50 }, { -100, 50 }, { -50, 50 }, { 0, 50 }, 
                                                    { 50, 50 }, { 100, 50 }, { 150, 50 }, { 200, 50 }, { -200, 100 }, { -150, 100 }, { -100, 100 }, { -50, 100 }, { 0, 100 }, { 50, 100 }, { 100, 100 }, { 150, 100 }, { 200, 100 } };
    public float[,] line6PatPos = new float[,] { { -200, 0 }, { -150, 0 }, { -100, 0 }, { -50, 0 }, { 0, 0 }, { 50, 0 }, { 100, 0 }, { 150, 0 }, { 200, 0 }, { -200, 50 }, { -150, 50 }, { -100, 50 }, { -50, 50 }, { 0, 50 }, 
                                                    { 50, 50 }, { 100, 50 }, { 150, 50 }, { 200, 50 }, { -200, 100 }, { -150, 100 }, { -100, 100 }, { -50, 100 }, { 0, 100 }, { 50, 100 }, { 100, 100 }, { 150, 100 }, { 200, 100 }, 
                                                    { -200, 150 }, { -150, 150 }, { -100, 150 }, { -50, 150 }, { 0, 150 }, { 50, 150 }, { 100, 150 }, { 150, 150 }, { 200, 150 }, { -200, 200 }, { -150, 200 }, { -100, 200 }, 
                                                    { -50, 200 }, { 0, 200 }, { 50, 200 }, { 100, 200 }, { 150, 200 }, { 200, 200 }, { -200, 250 }, { -150, 250 }, { -100, 250 }, { -50, 250 }, { 0, 250 }, { 50, 250 }, { 100, 250 }, { 150, 250 }, { 200, 250 } };
    public float[,] wTypePatPos = new float[,] { { -100, 0}, { 100, 0 }, { -150, 50 }, { -50, 50 }, { 50, 50 }, { 150, 50 }, { -200, 100 }, { 0, 100 }, { 200, 100 } };
    public float[,] hTypePatPos = new float[,] { { -150, 0}, { 150, 0 }, { -150, 50 }, { 150, 50 }, { -150, 100 }, { 150, 100 }, { -150, 150 }, { 150, 150 }, { -150, 200 }, { -100, 200 }, { -50, 200 }, { 0, 200 }, { 50, 200 }, 
                                                    { 100, 200 }, { 150, 200 }, { -150, 250 }, { 150, 250 }, { -150, 300 }, { 150, 300 }, { -150, 350 }, { 150, 350 }, { -150, 400 }, { 150, 400 } };
    public float[,] vTypePatPos = new float[,] { { 0, 0 }, { -50, 50 }, { 50, 50 }, { -100, 100 }, { 100, 100 }, { -150, 150 }, { 150, 150 }, { -200, 200 }, { 200, 200 } };
    public float[,] feverPatPos = new float[,] { { 0, 0 }, { 0, 50 }, { 0, 100 }, { 0, 150 }, { 0, 200 } };
    /// <summary>
    /// Mirrored pairs that narrow from x ±200 to a single point at y 450 and then widen back out,
    /// 35 rows in all.
    /// </summary>
    public float[,] sandGlassPatPos = new float[,] { { 200, 0 }, { -200, 0 }, { 196, 50 }, { -196, 50 }, { 188, 100 }, { -188, 100 }, { 176, 150 }, { -176, 150 }, { 160, 200 }, { -160, 200 }, { 140, 250 }, 
                                                    { -140, 250 }, { 116, 300 }, { -116, 300 }, { 88, 350 }, { -88, 350 }, { 49, 400 }, { -49, 400 }, { 0, 450 }, { -49, 500}, {49, 500 }, {-88, 550 }, 
                                                    {88, 550 }, {-116, 600 }, {116, 600 }, {-140, 650 }, {140, 650 }, {-160, 700 }, {160, 700 }, {-176, 750 }, {176, 750 }, {-188, 800 }, {188, 800 }, 
                                                    {-196, 850 }, {196, 850 } };
    public float[,] smallSquarePatPos = new float[,] { { -25, 0 }, { 25, 0 }, { -25, 50 }, { 25, 50 } };
    public float[,] ver5LinePatPos = new float[,] { { -200, 0 }, { -100, 0}, { 0, 0 }, { 100, 0 }, { 200, 0 }, { -200, 50 }, { -100, 50 }, { 0, 50 }, { 100, 50 }, { 200, 50 }, { -200, 100 }, { -100, 100 }, 
                                                    { 0, 100 }, { 100, 100 }, { 200, 100 }, { -200, 150 }, { -100, 150 }, { 0, 150 }, { 100, 150 }, { 200, 150 }, { -200, 200 }, { -100, 200 }, { 0, 200 }, 
                                                    { 100, 200 }, { 200, 200 } };
    public float[,] ver2LinePatPos = new float[,] { { -25, 0 }, { 25, 0 }, { -25, 50 }, { 25, 50 }, { -25, 100 }, { 25, 100 }, { -25, 150 }, { 25, 150 }, { -25, 200 }, { 25, 200 } };
    public float[,] diaRightPatPos = new float[,] { { -200, 0 }, { -150, 50 }, { -100, 100 }, { -50, 150 }, { 0, 200 }, { 50, 250 }, { 100, 300 }, { 150, 350 }, { 200, 400 } };
    public float[,] diaLeftPatPos = new float[,] { { 200, 0 }, { 150, 50 }, { 100, 100 }, { 50, 150 }, { 0, 200 }, { -50, 250 }, { -100, 300 }, { -150, 350 }, { -200, 400 } };
    public float[,] hor3PatPos = new float[,] {{ -50, 0 }, { 0, 0 }, { 50, 0 }};
    public float[,] hor5PatPos = new float[,] { { -100, 0 }, { -50, 0 }, { 0, 0 }, { 50, 0 }, { 100, 0 }};
	// Use this for initialization
	void Start () {
        // Whatever spawnStatus holds from the Inspector, play starts in phase 0, which spawns only
        // hearts.
        spawnX = 0;
        spawnStatus = 0;
	}
	
	// Update is called once per frame
	void Update () {
        // The phase checks run before the spawn test, so a promotion applies to the spawn in the
        // same frame. For example, the tenth heart brings spawnCount to 10, and the next frame
        // switches to phase 1 before rolling.
        if(spawnStatus == 0 && spawnCount >= 10)
        {
            spawnStatus = 1;
        }
        if (spawnStatus == 1 && spawnCount >= 20)
        {
            spawnStatus = 2;
        }
        // At most one entry spawns per frame. If the player has climbed past the lookahead, later
        // frames keep spawning one at a time until spawnY is again more than preSpawnRange above
        // the player.
        if(spawnY - preSpawnRange <= playerPos.position.y)
        {
            switch(spawnStatus)
            {
                case 0:
                    // A roll of 0 is always below 80, so ItemSpawnKind turns it into a single
                    // heart.
                    spawnKind = 0;
                    ItemSpawnKind(spawnKind);
                    break;
                case 1:
                    // The integer Random.Range excludes its upper bound, so this yields 20 to 99.
                    // Coins take 10 of those 80 values and patterns 5. Values 80 to 84 give a
                    // special object only when allowed, and the rest give hearts.
                    spawnKind = Random.Range(20, 100);
                    ItemSpawnKind(spawnKind);
                    break;
                case 2:
                    // The full 0 to 99 range adds 20 more heart values, so coins and patterns
                    // become rarer than in phase 1.
                    spawnKind = Random.Range(0, 100);
                    ItemSpawnKind(spawnKind);
                    break;
            }
        }
	}

    /// <summary>
    /// Maps a roll onto a spawner by descending thresholds: 90 to 99 gives a coin, 85 to 89 a
    /// pattern, and 80 to 84 a special object once spawnHeartCount reaches 20; anything else gives
    /// a heart. A roll of 82 with spawnHeartCount at 12 therefore falls through to SpawnHeart. A
    /// pattern counts as one toward spawnHeartCount however many cells it places.
    /// </summary>
    void ItemSpawnKind(int spawnKind)
    {
        if(spawnKind >= 90)
        {
            SpawnCoin();
            spawnHeartCount++;
        }
        else if(spawnKind >= 85)
        {
            SpawnPattern();
            spawnHeartCount++;
        }
            else if (spawnKind >= 80 && spawnHeartCount >= 20)
        {
            SpawnItem();
            spawnHeartCount = 0;
        }
        else
        {
            SpawnHeart();
            spawnHeartCount++;
        }
    }
    /// <summary>
    /// Drops one heart at a random x and the current spawnY. The odds are 50% full, 20% half, 10%
    /// clear, 10% fake and 5% each for the two moving kinds. It then steps spawnY by 50, counts the
    /// spawn toward the phase thresholds and widens the x range.
    /// </summary>
    void SpawnHeart()
    {
        spawnX = Random.Range(minRange, maxRange);
        heartKind = Random.Range(0, 100);
        if(heartKind >= 50)
        {
            Instantiate(heartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if (heartKind >= 30)
        {
            Instantiate(halfHeartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if (heartKind >= 20)
        {
            Instantiate(clearHeartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if (heartKind >= 10)
        {
            Instantiate(fakeHeartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if(heartKind >= 5)
        {
            Instantiate(moveXHeartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if(heartKind >= 0)
        {
            // Random.Range(0, 100) never returns below 0, so this last branch takes every roll
            // from 0 to 4.
            Instantiate(moveYHeartPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }

        spawnY += 50f;
        // Counting stops at 21; the count only matters for Update's comparisons against 10 and 20.
        if(spawnCount <= 20)
        {
            spawnCount += 1;
        }

        // Steps of 10 from 0 land exactly on -200 and 200 after 20 hearts or coins, after which
        // the range stays 400 wide.
        if(minRange > -200)
        {
            minRange -= 10;
        }
        if(maxRange < 200)
        {
            maxRange += 10;
        }
    }
    /// <summary>
    /// Same placement and bookkeeping as SpawnHeart, but rolls 10 to 99 give a normal coin and 0 to
    /// 9 a gold coin.
    /// </summary>
    void SpawnCoin()
    {
        spawnX = Random.Range(minRange, maxRange);
        coinKind = Random.Range(0, 100);

        if(coinKind >= 10)
        {
            Instantiate(coinPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        else if(coinKind >= 0)
        {
            Instantiate(goldCoinPrefab, new Vector3(spawnX, spawnY, 0), Quaternion.identity);
        }
        spawnY += 50f;
        if (spawnCount <= 20)
        {
            spawnCount += 1;
        }

        if (minRange > -200)
        {
            minRange -= 10;
        }
        if (maxRange < 200)
        {
            maxRange += 10;
        }
    }
    /// <summary>
    /// Places one pooled special object at spawnX, spawnY and z -5 by activating and moving it.
    /// Weights out of 100: condor, cloud and leaves 14 each; flower 12; gold wing 10; gray wing 7;
    /// bomb 6; balloon and each poison 5; ufo 3. Unlike the heart and coin spawners, it neither
    /// counts toward spawnCount nor widens the x range.
    /// </summary>
    void SpawnItem()
    {
        spawnX = Random.Range(minRange, maxRange);
        itemKind = Random.Range(0, 100);
        if (itemKind >= 86)
        {
            condor.SetActive(true);
            condor.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 72)
        {
            cloud.SetActive(true);
            cloud.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 58)
        {
            leaves.SetActive(true);
            leaves.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 46)
        {
            flower.SetActive(true);
            flower.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 41)
        {
            balloon.SetActive(true);
            balloon.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 38)
        {
            ufo.SetActive(true);
            ufo.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 33)
        {
            redPoison.SetActive(true);
            redPoison.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 28)
        {
            blackPoison.SetActive(true);
            blackPoison.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 23)
        {
            bluePoison.SetActive(true);
            bluePoison.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 13)
        {
            goldWing.SetActive(true);
            goldWing.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 6)
        {
            grayWing.SetActive(true);
            grayWing.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        else if (itemKind >= 0)
        {
            bomb.SetActive(true);
            bomb.transform.position = new Vector3(spawnX, spawnY, -5);
        }
        // Steps past the object by the same 50 as a single heart.
        spawnY += 50f;
    }

    /// <summary>
    /// Picks one of 19 formations from a 0 to 99 roll and passes its kind and cell count to
    /// SpawnPatternProcess. Kinds 2, 4 and 16 get 10% each; kinds 5 and 13 get 8%; kinds 0, 1, 10,
    /// 11, 14, 15 and 17 get 5%; kinds 3, 6, 8, 9 and 12 get 3%; kinds 7 and 18 get 2%. Each cell
    /// count equals its table's row count.
    /// </summary>
    void SpawnPattern()
    {
        patternKind = Random.Range(0, 100);
        if(patternKind >= 95)
        {
            SpawnPatternProcess(0, 21);
        }
        else if(patternKind >= 90)
        {
            SpawnPatternProcess(1, 37);
        }
        else if (patternKind >= 80)
        {
            // The integer overload gives -150 to 149. With this table's ±50 columns, the cells
            // stay within x -200 to 199.
            patternStartPos = Random.Range(-150, 150);
            SpawnPatternProcess(2, 9);
        }
        else if (patternKind >= 77)
        {
            SpawnPatternProcess(3, 20);
        }
        else if (patternKind >= 67)
        {
            // The same offset range fits squarePatPos, whose columns also span ±50.
            patternStartPos = Random.Range(-150, 150);
            SpawnPatternProcess(4, 9);
        }
        else if (patternKind >= 59)
        {
            SpawnPatternProcess(5, 9);
        }
        else if (patternKind >= 56)
        {
            SpawnPatternProcess(6, 27);
        }
        else if (patternKind >= 54)
        {
            SpawnPatternProcess(7, 54);
        }
        else if (patternKind >= 51)
        {
            SpawnPatternProcess(8, 9);
        }
        else if (patternKind >= 48)
        {
            SpawnPatternProcess(9, 23);
        }
        else if (patternKind >= 43)
        {
            SpawnPatternProcess(10, 9);
        }
        else if (patternKind >= 38)
        {
            // With the ±25 columns of smallSquarePatPos, an offset of -175 to 174 keeps the cells
            // within -200 to 199.
            patternStartPos = Random.Range(-175, 175);
            SpawnPatternProcess(11, 4);
        }
        else if (patternKind >= 35)
        {
            SpawnPatternProcess(12, 25);
        }
        else if (patternKind >= 27)
        {
            // ver2LinePatPos also spans ±25, so the same offset range keeps this strip within -200
            // to 199.
            patternStartPos = Random.Range(-175, 175);
            SpawnPatternProcess(13, 10);
        }
        else if (patternKind >= 22)
        {
            SpawnPatternProcess(14, 9);
        }
        else if (patternKind >= 17)
        {
            SpawnPatternProcess(15, 9);
        }
        else if (patternKind >= 7)
        {
            // hor3PatPos spans ±50, so -150 to 149 keeps the three cells within -200 to 199.
            patternStartPos = Random.Range(-150, 150);
            SpawnPatternProcess(16, 3);
        }
        else if (patternKind >= 2)
        {
            // hor5PatPos spans ±100, so the offset is narrowed to -100 to 99 to keep the row
            // within -200 to 199.
            patternStartPos = Random.Range(-100, 100);
            SpawnPatternProcess(17, 5);
        }
        else if (patternKind >= 0)
        {
            SpawnPatternProcess(18, 35);
        }
    }

    /// <summary>
    /// Instantiates maxNum cells from the table chosen by kind. Each cell sits at its x offset,
    /// plus patternStartPos for kinds 2, 4, 11, 13, 16 and 17, and at its y offset plus spawnY.
    /// Most kinds make each cell a coin on a roll of 9 out of 0 to 9 and a heart otherwise. spawnY
    /// then rises by the top row's offset plus 50, such as 1000 + 50 = 1050 for kind 0, leaving the
    /// usual 50 gap. A kind outside 0 to 18 spawns nothing and leaves spawnY unchanged.
    /// </summary>
    void SpawnPatternProcess(int kind, int maxNum)
    {
        switch (kind)
        {
            case 0:
                // Kinds without an offset are centred on x 0 and ignore minRange and maxRange.
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if(patternItem >= 9)
                    { 
                        Instantiate(coinPrefab, new Vector3(smallSPatPos[i, 0], smallSPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(smallSPatPos[i, 0], smallSPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 1050f;
                break;
            case 1:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(largeSPatPos[i, 0], largeSPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(largeSPatPos[i, 0], largeSPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 1850f;
                break;
            case 2:
                for(int i = 0; i < maxNum; i++)
                {
                    // Reads the table's third column instead of rolling, so the coin cell is fixed
                    // by the data.
                    patternItem = (int)circlePatPos[i, 2];
                    if(patternItem == 1)
                    {
                        Instantiate(coinPrefab, new Vector3(circlePatPos[i, 0] + patternStartPos, circlePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(circlePatPos[i, 0] + patternStartPos, circlePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 150f;
                break;
            case 3:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(arcPatPos[i, 0], arcPatPos[i, 1] + spawnY, 0), Quaternion.identity);

                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(arcPatPos[i, 0], arcPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                // The top row of arcPatPos sits at 171, so this step leaves a 29-unit gap above it
                // rather than 50.
                spawnY += 200f;
                break;
            case 4:
                for(int i = 0; i < maxNum; i++)
                {
                    // Like kind 2, the coin comes from the table flag, so only the middle cell of
                    // the grid is a coin.
                    patternItem = (int)squarePatPos[i, 2];
                    if (patternItem == 1)
                    {
                        Instantiate(coinPrefab, new Vector3(squarePatPos[i, 0] + patternStartPos, squarePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(squarePatPos[i, 0] + patternStartPos, squarePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 150f;
                break;
            case 5:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(line1PatPos[i, 0], line1PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(line1PatPos[i, 0], line1PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 50f;
                break;
            case 6:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(line3PatPos[i, 0], line3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(line3PatPos[i, 0], line3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 150f;
                break;
            case 7:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(line6PatPos[i, 0], line6PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(line6PatPos[i, 0], line6PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                // The sixth row of line6PatPos is at 250, and 250 + 50 gives this step of 300.
                spawnY += 300f;
                break;
            case 8:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(wTypePatPos[i, 0], wTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(wTypePatPos[i, 0], wTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 150f;
                break;
            case 9:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(hTypePatPos[i, 0], hTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(hTypePatPos[i, 0], hTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                // The top row of hTypePatPos is at y 400, so 450 clears it by the usual 50.
                spawnY += 450f;
                break;
            case 10:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(vTypePatPos[i, 0], vTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(vTypePatPos[i, 0], vTypePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 250f;
                break;
            case 11:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(smallSquarePatPos[i, 0] + patternStartPos, smallSquarePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(smallSquarePatPos[i, 0] + patternStartPos, smallSquarePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                // smallSquarePatPos has two rows at 0 and 50, hence a step of 100.
                spawnY += 100f;
                break;
            case 12:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(ver5LinePatPos[i, 0], ver5LinePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(ver5LinePatPos[i, 0], ver5LinePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 250f;
                break;
            case 13:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(ver2LinePatPos[i, 0] + patternStartPos, ver2LinePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(ver2LinePatPos[i, 0] + patternStartPos, ver2LinePatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 250f;
                break;
            case 14:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(diaRightPatPos[i, 0], diaRightPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(diaRightPatPos[i, 0], diaRightPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 450f;
                break;
            case 15:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(diaLeftPatPos[i, 0], diaLeftPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(diaLeftPatPos[i, 0], diaLeftPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 450f;
                break;
            case 16:
                for (int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(hor3PatPos[i, 0] + patternStartPos, hor3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(hor3PatPos[i, 0] + patternStartPos, hor3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                // A single row at y 0 needs only the 50 step that a single heart uses.
                spawnY += 50f;
                break;
            case 17:
                for(int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(hor5PatPos[i, 0] + patternStartPos, hor5PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(hor5PatPos[i, 0] + patternStartPos, hor5PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }
                spawnY += 50f;
                break;
            case 18:
                for (int i = 0; i < maxNum; i++)
                {
                    patternItem = Random.Range(0, 10);
                    if (patternItem >= 9)
                    {
                        Instantiate(coinPrefab, new Vector3(sandGlassPatPos[i, 0], sandGlassPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(heartPrefab, new Vector3(sandGlassPatPos[i, 0], sandGlassPatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                }

                // The last sandGlassPatPos pair is at 850, giving 900.
                spawnY += 900f;
                break;
        }
    }

    /// <summary>
    /// Moves to phase 14, which Update's switch has no case for; Update's promotion checks only
    /// leave phases 0 and 1, so they do not override it. Regular spawning therefore pauses until
    /// FeverSpawnEnd. It also resets the public patternItemNum to 0 and patternItemMax to 5.
    /// </summary>
    public void FeverSpawnStart()
    {
        spawnStatus = 14;
        patternItemNum = 0;
        patternItemMax = 5;
    }

    /// <summary>
    /// Resumes phase 2 and its full 0 to 99 roll, whichever phase was active before fever. spawnY
    /// did not move during the pause, so if the player climbed meanwhile, Update spawns one entry
    /// per frame until spawnY is ahead again.
    /// </summary>
    public void FeverSpawnEnd()
    {
        spawnStatus = 2;
    }
}
