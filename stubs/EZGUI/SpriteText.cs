// Stands in for EZ GUI's SpriteText: a label that only keeps its text, so the host and tests can read what the game wrote.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	// Kept in a public field so that a clone keeps it.
	public string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
