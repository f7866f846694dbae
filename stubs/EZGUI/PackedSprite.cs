// Stands in for EZ GUI's PackedSprite: an animated sprite that only keeps the name of the animation shown.
using System.Globalization;
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	// The animation shown: the name given, or the index given written as its number. Empty until one is played.
	public string currentAnim = "";

	public void PlayAnim (string name)
	{
		currentAnim = name;
	}

	public void PlayAnim (int index)
	{
		currentAnim = index.ToString(CultureInfo.InvariantCulture);
	}
}
