/*
 * Sets this object's UIAnchor vertical relative offset from the device orientation: -0.12 at start
 * and in portrait, and -0.19 in landscape.
 */
using System;
using UnityEngine;

[Serializable]
public class adsButtonMover : MonoBehaviour
{
    public adsButtonMover()
    {
    }

    /// <summary>
    /// The portrait offset is applied here so it is in place before Update reads any orientation.
    /// </summary>
    public virtual void Start()
    {
        ((UIAnchor)gameObject.GetComponent(typeof(UIAnchor))).relativeOffset.y = (-0.12f);
    }

    public virtual void Update()
    {
        // Other orientations, such as face up or unknown, keep the last offset that was set.
        if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.Portrait || UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.PortraitUpsideDown)
        {
            ((UIAnchor)gameObject.GetComponent(typeof(UIAnchor))).relativeOffset.y = (-0.12f);
        }
        else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeLeft || UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight)
        {
            ((UIAnchor)gameObject.GetComponent(typeof(UIAnchor))).relativeOffset.y = (-0.19f);
        }
    }

    public virtual void Main()
    {
    }
}
