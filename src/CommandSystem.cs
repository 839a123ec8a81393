/*
 * Keeps selection state as a singleton: a fixed-size table of unit slots filled by addnewUnit, the
 * selected units and the current CommandMode. Selecting a unit adds it, tells it to recolour and
 * toggle its line renderer, and switches to SelectedUnit mode; other scripts reach this state
 * through Instance().
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CommandSystem : MonoBehaviour {
	private static CommandSystem instance;
	public enum CommandMode {Camera, SelectedUnit, Ability}
	public Color32 highlight;
	public int maxunits;
	private CommandMode currentMode;
	private List<GameObject> existingUnits = new List<GameObject>();
	private List<GameObject> selectedUnits = new List<GameObject>();
	public List<Image> buttons;
	public Color baseUIcolor;
	public Color selectedUIColor;

	// Use this for initialization
	void Awake () {
		if (instance == null) {
			instance = this;
		}
		// The table is pre-filled with maxunits nulls so slot ids can index it directly; ids
		// outside 0 to maxunits-1 throw.
		for (int x = 0; x < maxunits; x++) {
			existingUnits.Add (null);
		}
	}
	void FixedUpdate(){
		// List.Remove deletes only the first null, so at most one destroyed selected unit is
		// purged per physics step.
		selectedUnits.Remove (null);
	}
	public static CommandSystem Instance(){
		return instance;
	}

	public List<GameObject> GetSelectedUnits(){
		return selectedUnits;
	}

	public void unselectAllButtons(){
		for (int x = 0; x < buttons.Count; x++) {
			buttons [x].color = baseUIcolor;
		}
	}

	public void SelectProcess(int unitid){
		GameObject unit = existingUnits [unitid];
		if (unit != null) {
			// Pressing an occupied slot toggles its selection, and empty slots are ignored.
			if (selectedUnits.Exists(sunit => sunit.Equals(unit))){
				unselectunit (unit);
			} else {
				selectunit (unit);
			}
		}
	}

	public bool hasunits(){
		if (selectedUnits.Count > 0) {
			return true;
		}
		return false;
	}

	//checks to see if current status of systems is the desied passed one
	public bool checkCurrentMode(CommandMode checkmode){
		if (currentMode == checkmode) {
			return true;
		}
		return false;
	}

	public void unselectunit(GameObject unit){
		selectedUnits.Remove (unit);
		unit.SendMessage ("orginalColor");
		// switchLineRender is sent both on select and on unselect, so it acts as a toggle.
		unit.SendMessage ("switchLineRender");
	}

	public void selectunit(GameObject unit){
		if (!selectedUnits.Exists((selected)=> selected==unit)) {
			selectedUnits.Add (unit);
			unit.SendMessage ("switchBaseColor", highlight);
			unit.SendMessage ("switchLineRender");
		
			switchmode (CommandMode.SelectedUnit);
		}
	}
	public void switchmode(CommandMode newmode){
		currentMode = newmode;

	}

	public void addnewUnit(GameObject newUnit, int unitid){
		BasicUnit bu = newUnit.GetComponentInChildren<BasicUnit> ();
		UiEffects ue = bu != null ? bu.GetComponent<UiEffects> () : null;
		if (bu != null) {
			existingUnits [unitid] = bu.gameObject;
		}
		if (ue != null) {
			ue.uiImage = buttons [unitid];
		}
	}

	public void focuslatestunit(){
		if (selectedUnits.Count > 0) {
			// Focuses the camera on the most recently selected unit.
			TouchCamera.Instance ().FocusCamera (selectedUnits [selectedUnits.Count-1].transform);
		}
	}
}
