// Stands in for EZ GUI's UIButton: only the index the game stores on it.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public int methodIndex;
}
