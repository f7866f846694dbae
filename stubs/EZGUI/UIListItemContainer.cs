// Stands in for EZ GUI's UIListItemContainer: the component on the root of a list item; MonoBehaviour's gameObject is the item's.
using UnityEngine;

public class UIListItemContainer : MonoBehaviour, IUIListObject
{
}
