/*
 * On activation, fires the Ability animation trigger and damages up to four enemy BasicUnits found
 * within range on layer mask 2048.
 */
using UnityEngine;

public class SniperAbility : Ability {

	// Use this for initialization
	void Start () {
	
	}
	
	public override void activateAbility()
    {
        anime.SetTrigger("Ability");

        Collider[] enemiesClosetoParticle = Physics.OverlapSphere(transform.position, range, 2048);
        short counter = 0;
        for (int i = 0; i < enemiesClosetoParticle.Length; i++)
        {
            BasicUnit temp = enemiesClosetoParticle[i].GetComponent<BasicUnit>();
            // Colliders without a BasicUnit and non-enemy units are skipped without counting, so
            // the order of the OverlapSphere results decides which four enemies are hit.
            if (temp != null)
            {
                if (temp.unitype == BasicUnit.type.enemy)
                {
                    if (counter < 4)
                    {
                        abilityAttack(temp);
                        counter++;

                    }
                    if (counter == 4)
                    {
                        break;
                    }
                }
            }
        }
    }

    public void abilityAttack(BasicUnit enemy)
    {
        enemy.takedamage(damage);
    }
    
}
