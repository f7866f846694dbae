// Stands in for EZ GUI's UIProgressBar: a bar that only keeps its value, as the game set it.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	// Kept in a public field so that a clone keeps it.
	public float value;

	public float Value
	{
		get { return value; }
		set { this.value = value; }
	}
}
