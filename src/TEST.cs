/*
 * Empty MonoBehaviour whose Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class TEST : MonoBehaviour
{
    public TEST()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
