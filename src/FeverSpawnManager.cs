/*
 * Spawns fever-mode coin patterns one at a time. FeverSpawn records a base height and picks one of
 * three patterns at random, and the next Update instantiates that pattern's coins, each with a
 * one-in-ten chance of being the gold variant. Update then raises spawnManager.spawnY by the
 * pattern's height plus spacing and clears spawnKind, so each FeverSpawn call yields at most one
 * pattern.
 */
using UnityEngine;

public class FeverSpawnManager : MonoBehaviour
{
   
    public SpawnManager spawnManager;
    public GameObject feverCoin;
    public GameObject feverGoldCoin;

    /// <summary>
    /// Gate checked by Update; FeverSpawnEnd clears it so a pending spawnKind is not acted on.
    /// </summary>
    public bool spawnStatus;
    /// <summary>
    /// 1 to 3 selects the pattern to build on the next Update; 0 means nothing is pending.
    /// </summary>
    public int spawnKind;

    public float spawnY;
    public float patternStartPos;
    public int patternItem;

    /// <summary>
    /// Each row is an {x, y} offset from the pattern origin; here a vertical column of five coins
    /// 50 apart, spanning 0 to 200.
    /// </summary>
    public float[,] fever1PatPos = new float[5, 2]
    {
         {0, 0}, {0, 50}, {0, 100}, {0, 150}, {0, 200}
    };

    /// <summary>
    /// A cross: three coins across the middle row at y 50, with one below and one above.
    /// </summary>
    public float[,] fever2PatPos = new float[5, 2]
    {
         {0, 0}, {-50, 50}, {0, 50}, {50, 50}, {0, 100}
    };

    /// <summary>
    /// Two columns at x -25 and 25, five rows each, spanning 0 to 200.
    /// </summary>
    public float[,] fever3PatPos = new float[10, 2]
    {
         {-25, 0}, {25, 0}, {-25, 50}, {25, 50}, {-25, 100}, {25, 100}, {-25, 150}, {25, 150}, {-25, 200}, {25, 200}
    };
    
    void Start()
    {
	
    }
	
    void Update()
    {
        if(spawnStatus == true)
        {
            switch (spawnKind)
            {
                case 1:
                    // Integer Random.Range excludes the maximum, so the origin x is -200 to 199.
                    patternStartPos = Random.Range(-200, 200);

                    for(int i = 0; i < 5; i++)
                    {
                        // Gives 0 to 9; only 9 passes the check below, so one coin in ten is gold.
                        patternItem = Random.Range(0, 10);

                        if(patternItem >= 9)                         
                            Instantiate(feverGoldCoin, new Vector3(fever1PatPos[i, 0] + patternStartPos, fever1PatPos[i, 1] + spawnY, 0), Quaternion.identity);  
                        else                        
                            Instantiate(feverCoin, new Vector3(fever1PatPos[i, 0] + patternStartPos, fever1PatPos[i, 1] + spawnY, 0), Quaternion.identity);                        
                    }
                    // The column is 200 tall, so advancing 250 adds 50 of spacing.
                    spawnManager.spawnY += 250;
                    // Clearing the kind stops later frames from spawning this pattern again.
                    spawnKind = 0;                    

                    break;

                case 2:
                    // Narrower than pattern 1 because the cross reaches 50 to each side, keeping
                    // coin x within -225 to 224.
                    patternStartPos = Random.Range(-175, 175);

                    for (int i = 0; i < 5; i++)
                    {
                        patternItem = Random.Range(0, 10);

                        if (patternItem >= 9)
                            Instantiate(feverGoldCoin, new Vector3(fever2PatPos[i, 0] + patternStartPos, fever2PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                        else
                            Instantiate(feverCoin, new Vector3(fever2PatPos[i, 0] + patternStartPos, fever2PatPos[i, 1] + spawnY, 0), Quaternion.identity);

                    }
                    // The cross is 100 tall, so 150 keeps the same 50 of spacing.
                    spawnManager.spawnY += 150;
                    spawnKind = 0;

                    break;

                case 3:
                    patternStartPos = Random.Range(-175, 175);

                    for (int i = 0; i < 10; i++)
                    {
                        patternItem = Random.Range(0, 10);

                        if (patternItem >= 9)
                            Instantiate(feverGoldCoin, new Vector3(fever3PatPos[i, 0] + patternStartPos, fever3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                        else
                            Instantiate(feverCoin, new Vector3(fever3PatPos[i, 0] + patternStartPos, fever3PatPos[i, 1] + spawnY, 0), Quaternion.identity);
                    }
                    spawnManager.spawnY += 250;
                    spawnKind = 0;

                    break;
            }
        }
        
	}

    public void FeverSpawn(float spawnYY)
    {
        spawnY = spawnYY;
        // Maximum excluded, so the kind is 1, 2 or 3 with equal odds.
        int kindTemp = Random.Range(1, 4);

        spawnKind = kindTemp;
        spawnStatus = true;
    }

    public void FeverSpawnEnd()
    {
        spawnStatus = false;
    }
     
}
