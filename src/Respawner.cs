/*
 * Keeps a single respawnItem alive as a child of this object. The check runs at Start and then
 * every respawnTime seconds, and when no child remains, a new copy is created at this position and
 * parented here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Respawner : MonoBehaviour {
    public GameObject respawnItem;
    public float respawnTime;
	// Use this for initialization
	void Start () {
        StartCoroutine(respawn(respawnTime));
	}

    IEnumerator respawn(float waitTime)
    {
        while (true)
        {
            if (gameObject.transform.childCount < 1)
            {
                GameObject spawnedItem = Instantiate(respawnItem, gameObject.transform.position, Quaternion.identity);
                spawnedItem.transform.parent = gameObject.transform;
            }

            yield return new WaitForSeconds(waitTime);
        }
    }
}
