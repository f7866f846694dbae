// A plain stand-in for the Facebook sign-in/social service, not a rebuild of it: only what FBLoginManager calls, nothing over the network.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Facebook
{
	/// <summary>
	/// Keeps the scores in the plain text file named by scoresFile, one "id/name/score" a line:
	/// the first line is the signed-in player, the others are friends.
	/// </summary>
	public static class FB
	{
		/// <summary>
		/// Path of the scores file; null by default. The host sets it from its command line and a
		/// test sets it to a file it wrote. Sign-in fails while it is null or names no file.
		/// </summary>
		public static string scoresFile;

		/// <summary>Every score post, as "score/text", in the order they were made.</summary>
		public static List<string> posts = new List<string>();

		/// <summary>Every message sent to the friends, in the order they were sent.</summary>
		public static List<string> sentMessages = new List<string>();

		static bool HasFile()
		{
			return scoresFile != null && File.Exists(scoresFile);
		}

		/// <summary>Whether the last sign-in succeeded; it holds for the rest of the run.</summary>
		public static bool signedIn;

		/// <summary>Signs the player in; true when the scores file is there.</summary>
		public static bool Login()
		{
			bool ok = signedIn = HasFile();
			Debug.Log(ok ? "FB login : " + scoresFile : "FB login failed");
			return ok;
		}

		/// <summary>
		/// The friends' lines ("id/name/score"), in file order; empty when sign-in would fail.
		/// Blank lines are left out.
		/// </summary>
		public static string[] FriendScores()
		{
			List<string> friends = new List<string>();
			if (!HasFile())
				return friends.ToArray();

			string[] lines = File.ReadAllLines(scoresFile);
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length != 0)
					friends.Add(lines[i].Trim());
			}
			return friends.ToArray();
		}

		/// <summary>
		/// Posts the player's score with its text: the player's line (the first) gets this score.
		/// False, and nothing written, when there is no scores file or no player line in it.
		/// </summary>
		public static bool PostScore(int score, string text)
		{
			if (!HasFile())
				return false;

			string[] lines = File.ReadAllLines(scoresFile);
			if (lines.Length == 0)
				return false;

			string[] player = lines[0].Trim().Split('/');
			if (player.Length < 2)
				return false;

			lines[0] = player[0] + "/" + player[1] + "/" + score;
			File.WriteAllLines(scoresFile, lines);

			posts.Add(score + "/" + text);
			Debug.Log("FB score post : " + score + " " + text);
			return true;
		}

		/// <summary>Sends a message to the friends: it is logged and kept in sentMessages.</summary>
		public static void SendToFriends(string message)
		{
			sentMessages.Add(message);
			Debug.Log("FB message to friends : " + message);
		}
	}
}
