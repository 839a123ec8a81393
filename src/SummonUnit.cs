/*
 * After turnSummonOn supplies a prefab, the next left click that hits layer mask 4096 spawns the
 * prefab 10 units out along the hit normal. It registers the unit with CommandSystem under unitid,
 * plays dropSFX, then destroys this object, so it summons once.
 */
using UnityEngine;

public class SummonUnit : MonoBehaviour {

    GameObject summonObj;
    public int unitid;
    bool cansummon;
    public AudioClip dropSFX;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetMouseButtonDown(0) && cansummon)
        {
            Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rh = new RaycastHit();
            if (Physics.Raycast(r, out rh, float.PositiveInfinity, 4096))
            {
              GameObject newobj = Instantiate(summonObj, rh.point + 10 * rh.normal, Quaternion.identity);
                CommandSystem.Instance().addnewUnit(newobj, unitid);
                SoundCtrl.Instance().playclip(dropSFX);
                Destroy(gameObject);
            }
        }
	
	}

    public void turnSummonOn(GameObject unit)
    {
        summonObj = unit;
        cansummon = true;
    }
}
