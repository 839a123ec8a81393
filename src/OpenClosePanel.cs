/*
 * Shows panels by list index: openPanel turns one on without touching the others, while
 * closeAllPanels turns the given index on and every other off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenClosePanel : MonoBehaviour 
{

	public List<GameObject> panels;


	public void openPanel (int id) 
	{
		panels[id].SetActive(true);
	}
	public void closeAllPanels(int id)
	{
		for (int i = 0; i < panels.Count; i++) {
			if(i != id)
				panels[i].SetActive(false);
			else
				panels[i].SetActive(true);
		}
	}

}
