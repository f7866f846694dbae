// Stands in for EZ GUI's UIPanelManager: its direct children are the panels, and bringing one in shows it and hides the others, at once, without transitions.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	// The name of the panel last brought in; null until one is. Kept in a public field so that a clone keeps it.
	public string currentPanelName;

	public string CurrentPanelName
	{
		get { return currentPanelName; }
	}

	// Shows the first direct child named panelName and hides every other direct child.
	// With no child of that name nothing changes, and it is logged.
	public void BringIn (string panelName)
	{
		Transform panel = null;
		foreach (Transform child in transform)
		{
			if (child.gameObject.name == panelName)
			{
				panel = child;
				break;
			}
		}

		if (panel == null)
		{
			Debug.Log("UIPanelManager " + gameObject.name + ": no panel named " + panelName + " to bring in");
			return;
		}

		foreach (Transform child in transform)
			child.gameObject.SetActive(child == panel);
		currentPanelName = panelName;
	}
}
