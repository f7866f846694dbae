// Stands in for EZ GUI's UIScrollList: a list that clones items from a prefab under its transform and keeps them in order. No scrolling or layout.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	List<IUIListObject> items = new List<IUIListObject>();

	// The items in the order they were created.
	public IList<IUIListObject> Items
	{
		get { return items.AsReadOnly(); }
	}

	// Clones prefab, puts the clone under this list's transform and keeps it as the last item.
	// The prefab must carry a UIListItemContainer on its root; the clone's is returned.
	public IUIListObject CreateItem (GameObject prefab)
	{
		if (prefab == null)
			throw new ArgumentNullException("prefab");
		if (prefab.GetComponent<UIListItemContainer>() == null)
			throw new ArgumentException("UIScrollList " + gameObject.name + ": prefab " + prefab.name + " has no UIListItemContainer", "prefab");

		GameObject clone = (GameObject)UnityEngine.Object.Instantiate(prefab);
		clone.transform.parent = transform;

		UIListItemContainer item = clone.GetComponent<UIListItemContainer>();
		items.Add(item);
		return item;
	}

	// Removes every item from the list; when destroy is true their game objects are destroyed too.
	public void ClearList (bool destroy)
	{
		List<IUIListObject> removed = items;
		items = new List<IUIListObject>();

		if (!destroy)
			return;
		foreach (IUIListObject item in removed)
			UnityEngine.Object.Destroy(item.gameObject);
	}
}
