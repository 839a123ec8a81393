/*
 * Handles a click according to CommandSystem's mode. In SelectedUnit mode, a ray against layer 12
 * sends each selected unit toward the hit point, clears the selection and button highlights, and
 * returns to Camera mode. In Camera mode, a ray against layer 10 selects a player unit under the
 * pointer.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClickCast : MonoBehaviour {
	public GameObject objectsender;
	public string functionmessage;
	public float dropheight;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void clickCommand(){
		//check command mode
		if (CommandSystem.Instance().checkCurrentMode(CommandSystem.CommandMode.SelectedUnit)) {
			Ray cast = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit rinfo;
			if (Physics.Raycast (cast, out rinfo, Mathf.Infinity, 1 << 12)) {

				List<GameObject> sunits = CommandSystem.Instance ().GetSelectedUnits ();
				// The loop ends because unselectunit removes sunits[0] from the same list that
				// GetSelectedUnits returned, so each pass sends and removes the head.
				while (sunits.Count != 0) {
					sunits [0].SendMessage ("findnewpath", rinfo.point);	
					CommandSystem.Instance ().unselectunit (sunits [0]);
				}

				CommandSystem.Instance ().unselectAllButtons ();
				CommandSystem.Instance ().switchmode (CommandSystem.CommandMode.Camera);
			}
		} else if (CommandSystem.Instance().checkCurrentMode(CommandSystem.CommandMode.Camera)) {
			//selecting units
			Ray cast = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit rinfo;
			if (Physics.Raycast (cast, out rinfo, Mathf.Infinity, 1 << 10)){
				BasicUnit bu = rinfo.collider.GetComponentInChildren<BasicUnit> ();
				if (bu != null && bu.unitype == BasicUnit.type.player) {
					CommandSystem.Instance ().selectunit (bu.gameObject);
					bu.SendMessage ("selectunit", CommandSystem.Instance ().selectedUIColor);	
				}
			}
		}
	}

	public void spawnunit(GameObject spawnunit, RaycastHit droppoint){ 
		Instantiate (spawnunit, droppoint.point + dropheight * droppoint.normal, Quaternion.identity);
	}
}
