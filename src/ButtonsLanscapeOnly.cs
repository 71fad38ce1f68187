/*
 * Shows ten objects named "sparkle button 1" to "sparkle button 10" only in landscape. Start
 * collects them by name and hides them. It then waits four seconds and clears the flag that keeps
 * Update idle. From then on, each frame hides them in portrait, or shows them in landscape or when
 * alwaysShowButtons is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ButtonsLanscapeOnly : UnityEngine.MonoBehaviour
{
    List<UnityEngine.GameObject> myButtons;
    public bool alwaysShowButtons;
    bool waitFlag;
    public UnityEngine.GameObject myReallyButton;

    public ButtonsLanscapeOnly()
    {
        myButtons = new List<UnityEngine.GameObject>();
        waitFlag = true;
    }

    public virtual IEnumerator Start()
    {
        int i;
        // Names run from 1 to 10, so list index 0 holds "sparkle button 1" and index 9 holds
        // "sparkle button 10".
        for (i = 1; i < 11; i++)
        {
            myButtons.Add(UnityEngine.GameObject.Find("sparkle button " + i));
        }

        for (i = 0; i < 10; i++)
        {
            myReallyButton = myButtons[i];
            myReallyButton.SetActive(false);
        }

        yield return new UnityEngine.WaitForSeconds(4);
        waitFlag = false;
    }

    public virtual void Update()
    {
        if (!(waitFlag))
        {
            checkToUpdate();
        }
    }

    public virtual void checkToUpdate()
    {
        int i;
        // Portrait is checked first, so it hides the buttons even when alwaysShowButtons is set.
        // Other orientations, such as face up, show them only if alwaysShowButtons is set, and
        // otherwise leave them unchanged.
        if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.Portrait || UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.PortraitUpsideDown)
        {
            for (i = 0; i < 10; i++)
            {
                myReallyButton = myButtons[i];
                myReallyButton.SetActive(false);
            }
        }
        else if (UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeLeft || UnityEngine.Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight || alwaysShowButtons)
        {
            for (i = 0; i < 10; i++)
            {
                myReallyButton = myButtons[i];
                myReallyButton.SetActive(true);
            }
        }
    }

    public virtual void Main()
    {
    }
}
