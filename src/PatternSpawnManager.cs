/*
 * Spawns heart and coin prefabs in fixed shapes, one item per frame. SpawnPattern picks one of
 * eighteen shapes from a weighted roll, resets the counters, sets spawnStatus to that shape's case
 * and moves the shared SpawnManager.spawnY past the space the shape will fill. Each Update then
 * reads the next row of that shape's position table, offsets it by spawnY and, for repeated
 * shapes, by patternStartPos, and instantiates one item. When the table or the last repeat is used
 * up, spawnStatus drops to 2, which no case handles, so Update stays idle until SpawnPattern is
 * called again.
 */
using UnityEngine;

public class PatternSpawnManager : MonoBehaviour
{
	/// <summary>
	/// Its spawnY is moved forward by SpawnPattern so the next content starts above this pattern;
	/// always 50 units above the pattern's top row.
	/// </summary>
	public SpawnManager spawnManager;
	public GameObject heart;
	public GameObject coin;
	/// <summary>
	/// Selects the switch case in Update; 3 to 22 are active shapes, and any value without a case,
	/// such as 2 set on completion, makes Update do nothing.
	/// </summary>
	public int spawnStatus;
	/// <summary>
	/// Base height added to every table y value; shapes that repeat raise it by one repeat's height
	/// before each further repeat.
	/// </summary>
	public float spawnY;

	/// <summary>
	/// Roll from 0 to 99 that decides the shape in SpawnPattern.
	/// </summary>
	public int patternKind;
	/// <summary>
	/// Per-item scratch value: a 0 to 9 roll, or the third table column for the circle and square.
	/// </summary>
	public int patternItem;
	/// <summary>
	/// Index of the next table row to spawn, compared against patternItemMax each frame.
	/// </summary>
	public int patternItemNum;
	/// <summary>
	/// Set to the exact row count of the chosen table; a larger value would index past the table.
	/// </summary>
	public int patternItemMax;
	/// <summary>
	/// Counts finished repeats for the shapes that repeat; once it equals patternItemSetMax the
	/// pattern ends.
	/// </summary>
	public int patternItemSetNum;
	public int patternItemSetMax;
	/// <summary>
	/// Horizontal offset added to x only by the repeating shapes (cases 5, 7, 15, 17, 20, 21),
	/// re-rolled after each repeat so repeats don't stack in one column.
	/// </summary>
	public float patternStartPos;

	/// <summary>
	/// Rows are {x, y}; y climbs by 50 per row while x swings out to 200 and back through 0 to
	/// -200, tracing one S over 1000 units.
	/// </summary>
	public float[,] smallSPatPos = new float[21, 2]{
		{0f,0f},{60f,50f},{110f,100f},{150f,150f},{180f,200f},{200f,250f},{180f,300f},
		{150f,350f},{110f,400f},{60f,450f},{0f,500f},{-60f,550f},{-110f,600f},{-150f,650f},
		{-180f,700f},{-200f,750f},{-180f,800f},{-150f,850f},{-110f,900f},{-60f,950f},{0f,1000f}
	};
	/// <summary>
	/// Same S idea stretched over 1800 units with 37 rows, so each swing spans 18 rows.
	/// </summary>
	public float[,] largeSPatPos = new float[37, 2]{
		{0f,0f},{49f,50f},{88f,100f},{116f,150f},{140f,200f},{160f,250f},{176f,300f},
		{188f,350f},{196f,400f},{200f,450f},{196f,500f},{188f,550f},{176f,600f},{160f,650f},
		{140f,700f},{116f,750f},{88f,800f},{49f,850f},{0f,900f},{-49f,950f},{-88f,1000f},
		{-116f,1050f},{-140f,1100f},{-160f,1150f},{-176f,1200f},{-188f,1250f},{-196f,1300f},
		{-200f,1350f},{-196f,1400f},{-188f,1450f},{-176f,1500f},{-160f,1550f},{-140f,1600f},
		{-116f,1650f},{-88f,1700f},{-49f,1750f},{0f,1800f}
	};
	/// <summary>
	/// Rows are {x, y, kind}; kind 1 marks the one coin, the centre point at y 50, and every other
	/// point is a heart.
	/// </summary>
	public float[,] circlePatPos = new float[9, 3]{
		{0f,0f,0f},{-34.4f,14.2f,0f},{34f,14.2f,0f},{-50f,50f,0f},{0f,50f,1f},
		{50f,50f,0f},{-34.4f,85.6f,0f},{34.4f,85f,0f},{0f,100f,0f}
	};
	/// <summary>
	/// Four arcs of five points, each row of five listed left to right and each arc wider and
	/// higher than the one before, topping out at y 171.
	/// </summary>
	public float[,] arcPatPos = new float[20, 2]{
		{-74f,0f},{-40f,16.3f},{0f,21f},{40f,16.3f},{74f,0f},
		{-104f,38.6f},{-55.5f,62.5f},{0f,71f},{55.5f,62.5f},{104f,38.6f},
		{-132.5f,78f},{-69f,109f},{0f,121f},{69f,109f},{132.5f,78f},
		{-160f,116f},{-85f,156f},{0f,171f},{85f,156f},{160f,116f}
	};
	/// <summary>
	/// Three by three grid at 50 spacing, with the same kind column as the circle marking the
	/// centre as the coin.
	/// </summary>
	public float[,] squarePatPos = new float[9, 3]{
		{-50f,0f,0f},{0f,0f,0f},{50f,0f,0f},{-50f,50f,0f},{0f,50f,1f},
		{50f,50f,0f},{-50f,100f,0f},{0f,100f,0f},{50f,100f,0f}
	};
	public float[,] line1PatPos = new float[9, 2]{
		{-200f,0f},{-150f,0f},{-100f,0f},{-50f,0f},{0f,0f},{50f,0f},{100f,0f},{150f,0f},{200f,0f}
	};
	/// <summary>
	/// Three copies of the nine-point line at y 0, 50 and 100, listed row by row.
	/// </summary>
	public float[,] line3PatPos = new float[27, 2]{
		{-200f,0f},{-150f,0f},{-100f,0f},{-50f,0f},{0f,0f},{50f,0f},{100f,0f},{150f,0f},{200f,0f},
		{-200f,50f},{-150f,50f},{-100f,50f},{-50f,50f},{0f,50f},{50f,50f},{100f,50f},{150f,50f},{200f,50f},
		{-200f,100f},{-150f,100f},{-100f,100f},{-50f,100f},{0f,100f},{50f,100f},{100f,100f},{150f,100f},{200f,100f}
	};
	public float[,] line6PatPos = new float[54, 2]{
		{-200f,0f},{-150f,0f},{-100f,0f},{-50f,0f},{0f,0f},{50f,0f},{100f,0f},{150f,0f},{200f,0f},
		{-200f,50f},{-150f,50f},{-100f,50f},{-50f,50f},{0f,50f},{50f,50f},{100f,50f},{150f,50f},{200f,50f},
		{-200f,100f},{-150f,100f},{-100f,100f},{-50f,100f},{0f,100f},{50f,100f},{100f,100f},{150f,100f},{200f,100f},
		{-200f,150f},{-150f,150f},{-100f,150f},{-50f,150f},{0f,150f},{50f,150f},{100f,150f},{150f,150f},{200f,150f},
		{-200f,200f},{-150f,200f},{-100f,200f},{-50f,200f},{0f,200f},{50f,200f},{100f,200f},{150f,200f},{200f,200f},
		{-200f,250f},{-150f,250f},{-100f,250f},{-50f,250f},{0f,250f},{50f,250f},{100f,250f},{150f,250f},{200f,250f}
	};
	/// <summary>
	/// Points alternate across two zigzag rows so the nine together form a W shape, top row at y
	/// 100.
	/// </summary>
	public float[,] wTypePatPos = new float[9, 2]{
		{-100f,0f},{100f,0f},{-150f,50f},{-50f,50f},{50f,50f},{150f,50f},{-200f,100f},{0f,100f},{200f,100f}
	};
	/// <summary>
	/// Two side columns at x -150 and 150 from y 0 to 400, with a full crossbar at y 200 filled in
	/// between.
	/// </summary>
	public float[,] hTypePatPos = new float[23, 2]{
		{-150f,0f},{150f,0f},{-150f,50f},{150f,50f},{-150f,100f},{150f,100f},{-150f,150f},{150f,150f},
		{-150f,200f},{-100f,200f},{-50f,200f},{0f,200f},{50f,200f},{100f,200f},{150f,200f},
		{-150f,250f},{150f,250f},{-150f,300f},{150f,300f},{-150f,350f},{150f,350f},{-150f,400f},{150f,400f}
	};
	/// <summary>
	/// Pairs opening from a single point at the bottom, 50 wider each side per row up to y 200.
	/// </summary>
	public float[,] vTypePatPos = new float[9, 2]{
		{0f,0f},{-50f,50f},{50f,50f},{-100f,100f},{100f,100f},{-150f,150f},{150f,150f},{-200f,200f},{200f,200f}
	};
	/// <summary>
	/// Points come in mirrored pairs narrowing from 200 to 0 at y 450, then widening again to 196
	/// at y 850.
	/// </summary>
	public float[,] sandGlassPatPos = new float[35, 2]{
		{200f,0f},{-200f,0f},{196f,50f},{-196f,50f},{188f,100f},{-188f,100f},{176f,150f},{-176f,150f},
		{160f,200f},{-160f,200f},{140f,250f},{-140f,250f},{116f,300f},{-116f,300f},{88f,350f},{-88f,350f},
		{49f,400f},{-49f,400f},{0f,450f},{-49f,500f},{49f,500f},{-88f,550f},{88f,550f},{-116f,600f},{116f,600f},
		{-140f,650f},{140f,650f},{-160f,700f},{160f,700f},{-176f,750f},{176f,750f},{-188f,800f},{188f,800f},
		{-196f,850f},{196f,850f}
	};
	/// <summary>
	/// Two by two block, used as a repeating shape with up to five repeats.
	/// </summary>
	public float[,] smallSquarePatPos = new float[4,2] {
		{-25f, 0f}, {25f, 0f}, {-25f,50f}, {25f,50f}
	}; 
	/// <summary>
	/// Five columns 100 apart and five rows 50 apart, listed row by row.
	/// </summary>
	public float[,] ver5LinePatPos = new float[25,2] {
		{-200f,0f}, {-100f,0f}, {0f,0f}, {100f,0f}, {200f,0f},
		{-200f,50f}, {-100f,50f}, {0f,50f}, {100f,50f}, {200f,50f},
		{-200f,100f}, {-100f,100f}, {0f,100f}, {100f,100f}, {200f,100f},
		{-200f,150f}, {-100f,150f}, {0f,150f}, {100f,150f}, {200f,150f},
		{-200f,200f}, {-100f,200f}, {0f,200f}, {100f,200f}, {200f,200f}
	}; 
	/// <summary>
	/// Two columns 50 apart and five rows high, used as a repeating shape.
	/// </summary>
	public float[,] ver2LinePatPos = new float[10,2] {
		{-25f, 0f}, {25f, 0f}, {-25f,50f}, {25f,50f}, {-25f,100f}, 
		{25f,100f}, {-25f,150f}, {25f,150f}, {-25f,200f}, {25f,200f}
	}; 
	/// <summary>
	/// One point per 50 upward step, moving 50 to the right each time, from x -200 to 200.
	/// </summary>
	public float[,] diaRightPatPos = new float[9,2] {
		{-200f,0f}, {-150f,50f}, {-100f,100f}, {-50f,150f}, {0f,200f}, 
		{50f,250f}, {100f,300f}, {150f,350}, {200f,400}
	}; 
	/// <summary>
	/// Mirror of diaRightPatPos: x runs from 200 to -200 as y climbs.
	/// </summary>
	public float[,] diaLeftPatPos = new float[9,2] {
		{200f,0f}, {150f,50f}, {100f,100f}, {50f,150f}, {0f,200f}, 
		{-50f,250f}, {-100f,300f}, {-150f,350}, {-200f,400}
	}; 
	public float[,] hor3PatPos = new float[3,2] {
		{-50f,0f}, {0f,0f}, {50f,0f}
	}; 
	public float[,] hor5PatPos = new float[5,2] {
		{-100f,0f}, {-50f,0f}, {0f,0f}, {50f,0f}, {100f,0f}
	}; 
	/// <summary>
	/// Empty; all setup happens in SpawnPattern.
	/// </summary>
	void Start (){
		
	}
	void Update ()
	{
		// Each active case spawns at most one item per frame, so a 35-point sandglass takes 35
		// frames plus one more to finish.
		switch (spawnStatus) {
		case 3:
			if (patternItemNum < patternItemMax) {
				// Random.Range with ints excludes the upper bound, giving 0 to 9; only 9 passes
				// the test below, so each point has a one-in-ten chance of being a coin.
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (smallSPatPos [patternItemNum, 0], smallSPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (smallSPatPos [patternItemNum, 0], smallSPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				// Reached on the first frame after the last row is spawned; that frame spawns
				// nothing.
				spawnStatus = 2;
			}
			break;
		case 4:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (largeSPatPos [patternItemNum, 0], largeSPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (largeSPatPos [patternItemNum, 0], largeSPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 5:
			if (patternItemNum < patternItemMax) {
				// The circle uses the fixed kind column instead of a roll, so its coin is always
				// the centre point.
				patternItem = (int)circlePatPos [patternItemNum, 2];
				if (patternItem == 1) {
					Instantiate (coin, new Vector3 (circlePatPos [patternItemNum, 0] + patternStartPos, circlePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (circlePatPos [patternItemNum, 0] + patternStartPos, circlePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				// The repeat's last row is done; count it, then either stop or start the next
				// repeat higher up.
				patternItemSetNum++;
				// Int overload, so the new offset is a whole number from -150 to 149. It is rolled
				// even when this was the last repeat, where it goes unused until the next
				// SpawnPattern sets it again if needed.
				patternStartPos = Random.Range (-150, 150);
				// With patternItemSetMax 1 this is true after the first repeat, so a single-repeat
				// pattern never raises spawnY.
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					// 150 is the circle's height of 100 plus a 50 gap, matching the 150 per repeat
					// reserved in SpawnPattern; with 3 repeats rows appear at spawnY, spawnY+150
					// and spawnY+300.
					spawnY += 150f;
					patternItemNum = 0;
				}
			}
			break;
		case 6:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (arcPatPos [patternItemNum, 0], arcPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (arcPatPos [patternItemNum, 0], arcPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 7:
			if (patternItemNum < patternItemMax) {
				// Like the circle, the square takes coin or heart from its kind column, so its
				// centre point is the coin.
				patternItem = (int)squarePatPos [patternItemNum, 2];
				if (patternItem == 1) {
					Instantiate (coin, new Vector3 (squarePatPos [patternItemNum, 0] + patternStartPos, squarePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (squarePatPos [patternItemNum, 0] + patternStartPos, squarePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				patternItemSetNum++;
				patternStartPos = Random.Range (-150, 150);
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					spawnY += 150f;
					patternItemNum = 0;
				}
			}
			break;
		case 8:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (line1PatPos [patternItemNum, 0], line1PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (line1PatPos [patternItemNum, 0], line1PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 9:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (line3PatPos [patternItemNum, 0], line3PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (line3PatPos [patternItemNum, 0], line3PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 11:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (wTypePatPos [patternItemNum, 0], wTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (wTypePatPos [patternItemNum, 0], wTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 12:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (hTypePatPos [patternItemNum, 0], hTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (hTypePatPos [patternItemNum, 0], hTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 13:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (vTypePatPos [patternItemNum, 0], vTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (vTypePatPos [patternItemNum, 0], vTypePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 15:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					// Unlike the circle and square, the small square rolls each point, so any of
					// its four points can be a coin.
					Instantiate (coin, new Vector3 (smallSquarePatPos [patternItemNum, 0] + patternStartPos, smallSquarePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (smallSquarePatPos [patternItemNum, 0] + patternStartPos, smallSquarePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				patternItemSetNum++;
				// Wider offset range than the circle and square, -175 to 174, because this shape
				// is only 50 wide.
				patternStartPos = Random.Range (-175, 175);
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					// Block height 50 plus a 50 gap, matching the 100 per repeat reserved in
					// SpawnPattern.
					spawnY += 100f;
					patternItemNum = 0;
				}
			}
			break;
		case 16:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (ver5LinePatPos [patternItemNum, 0], ver5LinePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (ver5LinePatPos [patternItemNum, 0], ver5LinePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 17:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (ver2LinePatPos [patternItemNum, 0] + patternStartPos, ver2LinePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (ver2LinePatPos [patternItemNum, 0] + patternStartPos, ver2LinePatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				patternItemSetNum++;
				patternStartPos = Random.Range (-175, 175);
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					// Column height 200 plus a 50 gap, matching the 250 per repeat reserved in
					// SpawnPattern.
					spawnY += 250f;
					patternItemNum = 0;
				}
			}
			break;
		case 18:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (diaRightPatPos [patternItemNum, 0], diaRightPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (diaRightPatPos [patternItemNum, 0], diaRightPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 19:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (diaLeftPatPos [patternItemNum, 0], diaLeftPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (diaLeftPatPos [patternItemNum, 0], diaLeftPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		case 20:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (hor3PatPos [patternItemNum, 0] + patternStartPos, hor3PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (hor3PatPos [patternItemNum, 0] + patternStartPos, hor3PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				patternItemSetNum++;
				patternStartPos = Random.Range (-150, 150);
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					// The three-point line is flat, so each repeat is only 50 above the last.
					spawnY += 50f;
					patternItemNum = 0;
				}
			}
			break;
		case 21:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (hor5PatPos [patternItemNum, 0] + patternStartPos, hor5PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (hor5PatPos [patternItemNum, 0] + patternStartPos, hor5PatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				patternItemSetNum++;
				// Narrower offset range than the three-point line because this line is 200 wide
				// instead of 100.
				patternStartPos = Random.Range (-100, 100);
				if (patternItemSetNum == patternItemSetMax) {
					spawnStatus = 2;
				} else {
					spawnY += 50f;
					patternItemNum = 0;
				}
			}
			break;
		case 22:
			if (patternItemNum < patternItemMax) {
				patternItem = Random.Range (0, 10);
				if (patternItem >= 9) {
					Instantiate (coin, new Vector3 (sandGlassPatPos [patternItemNum, 0], sandGlassPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				} else {
					Instantiate (heart, new Vector3 (sandGlassPatPos [patternItemNum, 0], sandGlassPatPos [patternItemNum, 1] + spawnY, 0f), Quaternion.identity);
				}
				patternItemNum++;
			} else {
				spawnStatus = 2;
			}
			break;
		}
	}

	/// <summary>
	/// Starts a new pattern whose rows begin at spawnYY. Calling it while a pattern is still
	/// spawning resets the counters and replaces the status, so the unfinished pattern stops where
	/// it was.
	/// </summary>
	public void SpawnPattern (float spawnYY)
	{
		spawnY = spawnYY;
		patternItemNum = 0;
		patternItemSetNum = 0;
		// Value from 0 to 99; each branch below takes the range down to the previous threshold, so
		// the gaps are the percent chances, for example 95 to 99 gives the small S 5 percent and
		// 80 to 89 gives the circle 10 percent. The eighteen ranges add up to 100.
		patternKind = Random.Range (0, 100);
		if (patternKind >= 95) {
			spawnStatus = 3;
			patternItemMax = 21;
			// Reserves the S's height of 1000 plus 50; every fixed shape below likewise adds its
			// top row's y plus 50, so the next content starts 50 above it.
			spawnManager.spawnY += 1050f;
		} else if (patternKind >= 90) {
			spawnStatus = 4;
			patternItemMax = 37;
			spawnManager.spawnY += 1850f;
		} else if (patternKind >= 80) {
			spawnStatus = 5;
			patternStartPos = Random.Range (-150, 150);
			patternItemMax = 9;
			// Int overload, so 1 to 3 repeats.
			patternItemSetMax = Random.Range (1, 4);
			// Reserves the full height of all repeats at once, for example 2 repeats reserve 300,
			// which matches the 150 Update adds between repeats.
			spawnManager.spawnY += 150 * patternItemSetMax;
		} else if (patternKind >= 77) {
			spawnStatus = 6;
			patternItemMax = 20;
			spawnManager.spawnY += 200f;
		} else if (patternKind >= 67) {
			spawnStatus = 7;
			patternStartPos = Random.Range (-150, 150);
			patternItemMax = 9;
			patternItemSetMax = Random.Range (1, 4);
			spawnManager.spawnY += 150 * patternItemSetMax;
		} else if (patternKind >= 59) {
			spawnStatus = 8;
			patternItemMax = 9;
			spawnManager.spawnY += 50f;
		} else if (patternKind >= 56) {
			spawnStatus = 9;
			// patternItemNum was already reset above; this line changes nothing.
			patternItemNum = 0;
			patternItemMax = 27;
			spawnManager.spawnY += 150f;
		} else if (patternKind >= 52) {
			spawnStatus = 11;
			patternItemMax = 9;
			spawnManager.spawnY += 150f;
		} else if (patternKind >= 48) {
			spawnStatus = 12;
			patternItemMax = 23;
			spawnManager.spawnY += 450f;
		} else if (patternKind >= 43) {
			spawnStatus = 13;
			patternItemMax = 9;
			spawnManager.spawnY += 250f;
		} else if (patternKind >= 38) {
			// Offset from -175 to 174, the same range Update uses when it re-rolls between
			// repeats.
			patternStartPos = Random.Range (-175, 175);
			spawnStatus = 15;
			patternItemMax = 4;
			// Upper bound 6 is excluded, so 1 to 5 repeats, each reserving 100.
			patternItemSetMax = Random.Range (1, 6);
			spawnManager.spawnY += 100 * patternItemSetMax;
		} else if (patternKind >= 35) {
			spawnStatus = 16;
			patternItemMax = 25;
			spawnManager.spawnY += 250f;
		} else if (patternKind >= 27) {
			patternStartPos = Random.Range (-175, 175);
			spawnStatus = 17;
			patternItemMax = 10;
			patternItemSetMax = Random.Range (1, 4);
			// Each repeat of the two-column shape reserves 250: height 200 plus the 50 gap.
			spawnManager.spawnY += 250 * patternItemSetMax;
		} else if (patternKind >= 22) {
			spawnStatus = 18;
			patternItemMax = 9;
			spawnManager.spawnY += 450f;
		} else if (patternKind >= 17) {
			spawnStatus = 19;
			patternItemMax = 9;
			spawnManager.spawnY += 450f;
		} else if (patternKind >= 7) {
			// The offset is set before spawnStatus here, but the order doesn't matter because
			// Update reads neither until the next frame.
			patternStartPos = Random.Range (-150, 150);
			spawnStatus = 20;
			patternItemMax = 3;
			patternItemSetMax = Random.Range (1, 4);
			// Flat lines reserve 50 per repeat, so 1 to 3 repeats take 50 to 150.
			spawnManager.spawnY += 50 * patternItemSetMax;
		} else if (patternKind >= 2) {
			patternStartPos = Random.Range (-100, 100);
			spawnStatus = 21;
			patternItemMax = 5;
			patternItemSetMax = Random.Range (1, 4);
			spawnManager.spawnY += 50 * patternItemSetMax;
		} else if (patternKind >= 0) {
			spawnStatus = 22;
			patternItemMax = 35;
			spawnManager.spawnY += 900f;
		} 
	}
}
