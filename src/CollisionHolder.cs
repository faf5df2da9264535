/*
 * Keeps a list of the game objects that this object's collider is touching, fed by both trigger
 * and collision enter, stay and exit callbacks. Duplicates are never added. Every physics step,
 * FixedUpdate also prunes entries that have been destroyed or whose bounds no longer intersect
 * this collider, so the list can shrink even when no exit callback arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionHolder : MonoBehaviour 
{
	public List<GameObject> connected;
    private Collider thisCollider;
	
	void Start () 
	{
		// Assigned in Start, so any list set in the inspector is replaced by an empty one.
		connected = new List<GameObject>();
		thisCollider = GetComponent<Collider>();
	}

    void FixedUpdate()
    {
        // Removals are gathered first and applied after the loop, because removing while indexing
        // forward would skip the next element.
        List<GameObject> removed = null;
        for (int i = 0; i < connected.Count; i++)
        {
            // Unity's == reports destroyed objects as null, so this catches entries destroyed
            // while still in the list.
            if (connected[i] == null)
            {
                if (removed == null)
                {
                    removed = new List<GameObject>();
                }
                removed.Add(connected[i]);
                continue;
            }
            Collider connectedCollider = connected[i].GetComponent<Collider>();
            // Entries with no Collider are never pruned here and leave only through an exit
            // callback.
            if (connectedCollider != null)
            {
                if (!thisCollider.bounds.Intersects(connectedCollider.bounds))
                {
                    if (removed == null)
                    {
                        removed = new List<GameObject>();
                    }
                    removed.Add(connected[i]);
                }
            }
        }

        if (removed != null)
        {
            for (int i = 0; i < removed.Count; i++)
            {
                connected.Remove(removed[i]);
            }
        }
    }
	
	void OnTriggerStay(Collider collider)
    {
		if (!connected.Contains(collider.gameObject))
        {
            connected.Add(collider.gameObject);
        }
    }
	
	void OnTriggerEnter(Collider collider)
    {
		if (!connected.Contains(collider.gameObject))
        {
            connected.Add(collider.gameObject);
        }
    }
	
	void OnTriggerExit(Collider collider)
    {
		if (connected.Contains(collider.gameObject))
        {
            connected.Remove(collider.gameObject);
        }
    }
	
	
	void OnCollisionEnter(Collision collision)
    {
        if (!connected.Contains(collision.gameObject))
        {
            connected.Add(collision.gameObject);
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (!connected.Contains(collision.gameObject))
        {
            connected.Add(collision.gameObject);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (connected.Contains(collision.gameObject))
        {
            connected.Remove(collision.gameObject);
        }
    }	
}
