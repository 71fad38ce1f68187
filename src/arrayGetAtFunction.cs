/*
 * Provides a static substring search over a UnityScript Array.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class arrayGetAtFunction : UnityEngine.MonoBehaviour
{
    public arrayGetAtFunction()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Returns the index of the first item whose string form contains myString, or -1 if none does.
    /// For example, ["apple", "banana"] with "nan" returns 1. Non-string items are coerced to
    /// string before the test.
    /// </summary>
    public static double myIndexArrayIndexOf(UnityScript.Lang.Array theList, string myString)
    {
        string theString = null;
        int i;
        object item;
        for (i = 0; i < theList.length; i++)
        {
            item = theList[i];
            if(!(item is string)) item = RuntimeServices.Coerce(item, typeof(string));
            theString = (string)item;
            if (theString.Contains(myString))
            {
                return i;
            }
        }

        return -1;
    }

    public virtual void Main()
    {
    }
}
