/*
 * Each physics step switches every Blink on while the tracked ResourceCollector tower is active in
 * the hierarchy and off while it is inactive. Destroyed towers are dropped from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceBLinkCheck : MonoBehaviour {

    public List<ResourceCollector> towers;
    public List<Blink> blinks;

    void FixedUpdate()
    {
        for (int i = 0; i < towers.Count; i++)
        {
            if (towers[i] != null)
            {
                if (towers[i].gameObject.activeInHierarchy)
                {
                    for (int j = 0; j < blinks.Count; j++)
                    {
                        // Each tower overwrites the state set by the one before it, so the last
                        // live tower in list order decides; for example, active then inactive
                        // leaves every blink disabled.
                        blinks[j].enabled = true;
                    }
                }
                else
                {
                    for (int j = 0; j < blinks.Count; j++)
                    {
                        blinks[j].enabled = false;
                    }
                }
            }
            else
            {
                towers.Remove(towers[i]);
            }
        }
        // With no towers left, the blinks stay on.
        if (towers.Count == 0)
        {
            for (int j = 0; j < blinks.Count; j++)
            {
                blinks[j].enabled = true;
            }
        }
    }
}
