/*
 * Stores the latest collision or trigger collider and raises OnCollision with it in Update, at
 * most once per frame.
 */
using UnityEngine;
using System;

public class PlayerCollisionReporter : MonoBehaviour {

    private Collider reportCollider;

    public event Action<Collider> OnCollision;

    void Update()
    {
        if (reportCollider != null)
        {
            if (OnCollision != null)
            {
                OnCollision(reportCollider);
            }
            // Cleared after reporting so a contact is raised once, though OnTriggerStay sets it
            // again while overlap lasts.
            reportCollider = null;
         }
    }

    void OnCollisionEnter(Collision collision)
    {
        reportCollider = collision.collider;

    }

    void OnTriggerEnter(Collider collider)
    {
        reportCollider = collider;
    }

    void OnTriggerStay(Collider collider)
    {
        reportCollider = collider;
    }

}
