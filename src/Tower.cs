/*
 * Sets a health bar's fill from the sibling BasicUnit's health, treating the value read in Start
 * as full; for example, 50 of 200 fills a quarter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tower : MonoBehaviour {

    private int fullHealthOfTower;
    private int currentHealthOfTower;


    [SerializeField]
    private Image towerHealthBarImage;


	// Use this for initialization
	void Start () {
	
        fullHealthOfTower = this.GetComponent<BasicUnit>().health;

    }
	
	// Update is called once per frame
	void Update () {
        currentHealthOfTower = this.GetComponent<BasicUnit>().health;
        towerHealthBarImage.fillAmount = (float)currentHealthOfTower / fullHealthOfTower;
    }
}
