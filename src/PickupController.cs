/*
 * Hides a pickup when an NPC enters its trigger and makes that NPC choose a new target right away.
 */
using UnityEngine;

public class PickupController : MonoBehaviour {
    NPCController npcCont;

    void OnTriggerEnter(Collider coll) {
        if (coll.gameObject.tag == "NPC") {
            this.gameObject.SetActive(false);
            coll.gameObject.GetComponent<NPCController>().SelectTarget();
        }
    }

}
