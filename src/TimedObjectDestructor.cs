/*
 * Destroys its own GameObject timeOut seconds (default 1) after Awake. If detachChildren is set,
 * the children are detached first, so they are not destroyed with it.
 */
using System;
using UnityEngine;

[Serializable]
public class TimedObjectDestructor : MonoBehaviour
{
    public float timeOut;
    public bool detachChildren;

    public TimedObjectDestructor()
    {
        timeOut = 1.0f;
    }

    public virtual void Awake()
    {
        // Changing timeOut after Awake does not reschedule the destruction.
        Invoke("DestroyNow", timeOut);
    }

    public virtual void DestroyNow()
    {
        if (detachChildren)
        {
            transform.DetachChildren();
        }

        DestroyObject(gameObject);
    }

    public virtual void Main()
    {
    }
}
