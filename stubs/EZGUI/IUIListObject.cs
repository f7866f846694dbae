// Stands in for EZ GUI's IUIListObject: what a UIScrollList holds as an item.
using UnityEngine;

public interface IUIListObject
{
	GameObject gameObject { get; }
}
