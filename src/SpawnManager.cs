/*
 * Places hearts, coins, items and patterns ahead of the player by keeping a spawn line, spawnY,
 * and spawning once per frame while the player is within preSpawnRange of it. Update picks the
 * stage from spawnCount, then passes a random roll to ItemSpawnKind, or to ReverseItemSpawnKind in
 * reverse mode. Those methods call the other spawn managers and push spawnY onward.
 * FeverSpawnStart and FeverSpawnEnd switch to the fever stage and back, while ReverseModeStart and
 * ReverseModeEnd flip the direction of spawnY and reset the counters.
 */
using UnityEngine;

//敵キャラクタのスポーン(出現)を管理するスクリプト
public class SpawnManager : MonoBehaviour
{
		public	HeartSpawnManager		heartSpawnManager;			//ハートのスポーンを管理するスクリプトの紐付け
		public	CoinSpawnManager		coinSpawnManager;			//コインのスポーンを管理するスクリプトの紐付け
		public	ItemSpawnManager		itemSpawnManager;			//アイテムのスポーンを管理するスクリプトの紐付け
		public	PatternSpawnManager		patternSpawnManager;		//パターンのスポーンを管理するスクリプトの紐付け
		public	FeverSpawnManager		feverSpawnManager;			//フィーバー中のスポーンを管理するスクリプトの紐付け

		public	int						spawnStatus;				//敵が出てくる段階を指定する
																	//0:最初の区間
																	//1:2段階目
																	//2:3段階目(ランダムで出てくる)

		public	bool					reverseMode;				//反転しているかどうか

		public	float					spawnY = -80;				//敵をスポーンするY座標
		/// <summary>
		/// Extra distance added by AddSpawnDistance, recomputed as spawnY / 2000 until it reaches
		/// 50.
		/// </summary>
		private	float					addLevelSpawnY;				//分母で出す
		private	float					addSpawnY = 50;				//加算していくY座標
		private	float					preSpawnRange = 1200;		//事前に敵をスポーンする距離
		private	float					minRange;					//minからmaxの範囲でスポーンY座標を出す
		private	float					maxRange;
		public	int						spawnCount;					//生成した数を記録(初期の場合は後半は出やすくなるように)
		public	int						spawnKind;					//生成する種類
		public	int						patternItem;				//definedPattern(配置をあらかじめ定めたリスト)の変数
		public	int						spawnHeartCount;			//ハートのスポーンカウント
		public	int						reverseHeartCount;			//反転モードのハートのスポーンカウント
		public	int						heartKind;					//ハートの種類
		public	int						itemKind;					//アイテムの種類
		public	int						coinKind;					//コインの種類
		public	int						patternKind;					//パターンアイテムの種類
		
		public	int						patternItemNum;
		public	int						patternItemMax;
		public	float					patternStartPos;
		public	int						patternItemSetNum;
		public	int						patternItemSetMax;

		public	Transform				playerPos;					//プレイヤーの座標を取得
		public	GameManager				gameManager;
	
		public	int						randomFeverNum;
		
		private void Start ()
		{
				spawnStatus = 0;
				reverseMode = false;
		}
		
		private void Update ()
		{
				//出現段階を進める
				//spawnCountが大きくなったら次の段階に移行する
				if (spawnStatus == 0 && spawnCount >= 30) {
						spawnStatus = 1;
				}
				if (spawnStatus == 1 && spawnCount >= 100) {
						spawnStatus = 2;
				}
				
				if (!reverseMode) {
						if (spawnY - preSpawnRange <= playerPos.position.y) {
								SpawnStatusCheck ();
						}
				} else {
						// addSpawnY is negative in reverse mode, so spawnY moves down and spawns
						// continue while the line is within 1200 below the player.
						if (spawnY + preSpawnRange >= playerPos.position.y) {
								spawnKind = Random.Range (0, 100);
								ReverseItemSpawnKind (spawnKind);
						}
				}
		}
		
		//生成するスポーンYを加算する
		private void AddSpawnDistance (float addDistance)
		{
				if (addLevelSpawnY < 50) {
						// Example: spawnY 20000 gives 10, so each step is 60, and the extra stops
						// being updated once it reaches 50.
						addLevelSpawnY = spawnY / 2000;
				}
				spawnY += addDistance + addLevelSpawnY;
		}
		
		//どのスポーン処理をするか
		private void SpawnStatusCheck ()
		{
				switch (spawnStatus) {
				case 0:
                    // A roll of 0 always falls through to the heart branch, so the first stage
                    // spawns only hearts.
                    spawnKind = 0;
					ItemSpawnKind (spawnKind);
					break;
				case 1:
                    // Rolls from 20 to 99 leave 20 to 71 for hearts, plus any roll that fails the
                    // item check.
                    spawnKind = Random.Range (20, 100);
					ItemSpawnKind (spawnKind);
					break;
				case 2:
                    spawnKind = Random.Range (0, 100);
					ItemSpawnKind (spawnKind);
					break;
				case 1000:
						feverSpawnManager.FeverSpawn (spawnY);
					break;
				}
		}
		
		//どのアイテムをスポーンするか
		private void ItemSpawnKind (int spawnKind)
		{
				//スポーンをコインに設定(10%)
                if (spawnKind >= 90) {
						coinSpawnManager.SpawnCoin (spawnY);
						spawnHeartCount++;
						AddSpawnDistance (addSpawnY);
						if (spawnCount <= 100) {
								spawnCount++;
						}
				}
                else if (spawnKind >= 82) 
                {
					patternSpawnManager.SpawnPattern (spawnY);
				}
                else if (spawnKind >= 72 && spawnCount >= 50 && spawnHeartCount >= 20)
                {
					itemSpawnManager.SpawnItem (spawnY);
					spawnHeartCount = 0;
					AddSpawnDistance (addSpawnY);
				}
                else
                {
						heartSpawnManager.SpawnHeart (spawnY, spawnCount, reverseMode);
						spawnHeartCount++;
						AddSpawnDistance (addSpawnY);
						if (spawnCount <= 100) {
								spawnCount++;
						}
				}
		}
		
		//どのアイテムをスポーンするか(反転モードの時)
		private void ReverseItemSpawnKind (int spawnKind)
		{
				if (spawnKind >= 90) {
						coinSpawnManager.SpawnCoin (spawnY);
						spawnHeartCount++;
						reverseHeartCount++;
						// Reverse spawns add addSpawnY directly, without the growing extra from
						// AddSpawnDistance.
						spawnY += addSpawnY;
				}
                else if (spawnKind >= 70 && spawnHeartCount >= 5)
                {
						itemSpawnManager.ReverseSpawnItem (spawnY, reverseHeartCount);
						spawnHeartCount = 0;
						spawnY += addSpawnY;
				}
                else
                {
						heartSpawnManager.SpawnHeart (spawnY, spawnCount, reverseMode);
						spawnHeartCount++;
						reverseHeartCount++;
						spawnY += addSpawnY;
				}
		}
		
		//フィーバースポーンs
		public void FeverSpawnStart ()
		{
				spawnStatus = 1000;
		}
		
		//フィーバースポーンe
		public void FeverSpawnEnd ()
		{
				// Fever always ends in the random stage, whichever stage it began from.
				spawnStatus = 2;
				feverSpawnManager.FeverSpawnEnd ();
		}
		
		//反転モードのオンになった時
		public void ReverseModeStart ()
		{
				reverseMode = true;
				spawnStatus = 2;
				// The spawn line restarts at the player, and the negated step makes spawns move
				// downward from there.
				spawnY = playerPos.position.y;
				addSpawnY *= -1;
				reverseHeartCount = 0;
		}
		
		//反転モードで反転が解除され終了した時
		public void ReverseModeEnd ()
		{
				reverseMode = false;
				spawnCount = 0;
				// Starting at -20 means 40 coins or hearts must spawn before the next normal item.
				spawnHeartCount = -20;
				spawnY = playerPos.position.y + 100;
				addSpawnY *= -1;
				spawnStatus = 0;
		}
}
