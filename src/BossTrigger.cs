/*
 * Starts the boss fight whenever an object tagged Player enters this trigger collider.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour {
    public ApocalypseEvent apocalypseEvent;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            apocalypseEvent.BeginEvent();
			Debug.Log ("started");
        }
    }
}
