using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Facebook;

/// <summary>
/// Lives on the "FBManager" object of the Main scene and is kept through scene loads. The Rank
/// button signs the player in and fills userInfoList and the rank list with the friends' scores,
/// highest first; the game reads userInfoList for its friend target and posts new high scores here.
/// </summary>
public class FBLoginManager : MonoBehaviour
{

	[System.Serializable]
	public class UserInfo
	{
		public string userID;
		public string userName;
		public int userScore;
	}

	public List<UserInfo> userInfoList = new List<UserInfo>();

	public UIScrollList rankList;
	public GameObject rankListItem;

	public TextManager textManager;
	public TextManager textManagerEng;

	// The texts are copied at Start: the TextManagers belong to the Main scene, and this object
	// outlives it.
	string highScoreText;		//facebook[0] 최고점수 글
	string friendMSGText;		//facebook[1] 친구에게 보내는 메시지

	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start ()
	{
		// A stored value of 1 under "Korean" swaps in textManagerEng, as the other scripts do.
		if (PlayerPrefs.GetInt("Korean") == 1)
		{
			textManager = textManagerEng;
		}
		highScoreText = textManager.facebook[0];
		friendMSGText = textManager.facebook[1];

		// A player still signed in from an earlier menu gets the ranking at once.
		if (FB.signedIn)
		{
			RankPressed();
		}
	}

	//랭킹 버튼: 로그인 후 친구 점수 목록 만들기
	public void RankPressed()
	{
		userInfoList.Clear();
		rankList.ClearList(true);

		// A failed sign-in leaves both lists empty.
		if (!FB.Login())
		{
			return;
		}

		List<UserInfo> friends = new List<UserInfo>();
		foreach (string line in FB.FriendScores())
		{
			// Each line is "id/name/score"; a line that does not read so is left out.
			string[] split = line.Split(char.Parse("/"));
			int score;
			if (split.Length < 3 || !int.TryParse(split[2], out score))
			{
				continue;
			}

			UserInfo info = new UserInfo();
			info.userID = split[0];
			info.userName = split[1];
			info.userScore = score;
			friends.Add(info);
		}

		// Highest first; friends with the same score keep the file's order.
		userInfoList = friends.OrderByDescending(f => f.userScore).ToList();

		for (int i = 0; i < userInfoList.Count; i++)
		{
			UIListItemContainer item;

			item = (UIListItemContainer)rankList.CreateItem(rankListItem);		//랭킹 리스트에 올려놓기

			// FBListControl.Start reads the row name as "id/userName/score".
			item.name = userInfoList[i].userID + "/" + userInfoList[i].userName + "/" + userInfoList[i].userScore.ToString();
		}
	}

	//최고점수 올리기
	public void SendHighScoreMSG(int score)
	{
		FB.PostScore(score, highScoreText + score.ToString());
	}

	//친구에게 메시지 보내기
	public void SendMSG()
	{
		FB.SendToFriends(friendMSGText);
	}
}
