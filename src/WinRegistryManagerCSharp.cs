using System;
using UnityEngine;
using Microsoft.Win32;

/** RegistryWrapper */
public class WinRegistryManagerCSharp
{
    /////////////////////////////////////////////////////////////////////////////////////////
    // public methods
    /////////////////////////////////////////////////////////////////////////////////////////

    /** Constructor */
    public WinRegistryManagerCSharp()
    {
    }
    
    /** Checks whether registry functionality is available */
    public static bool isRegistryAvailable()
    {
        // Only the standalone Windows player counts, so the editor also gets the default.
        return Application.platform == RuntimePlatform.WindowsPlayer;
    }

    /** Tries to read a given value from the windows registry, falls back to default value if read fails */
    public static string getUserRegistryValue(string key, string defValue)
    {
        if (!isRegistryAvailable())
        {
            return defValue;
        }

        // find the key and query the value
        RegistryKey regKey = Registry.CurrentUser;
        // Key paths use '/' as the separator; every segment but the last names a subkey under the
        // current user, and the last names the value, e.g. "A/B/C" opens A then B and reads value
        // C.
        char[] splitChar = {'/'};
        string[] keyAsArray = key.Split(splitChar);
        for (int i = 0; i < keyAsArray.Length - 1; ++i)
        {
            RegistryKey parentKey = regKey;
            regKey = regKey.OpenSubKey(keyAsArray[i]);
            // close each subkey once its child is open; the current-user root stays open
            if (parentKey != Registry.CurrentUser)
            {
                parentKey.Close();
            }
            if (regKey == null)
            {
                Debug.LogError("Value of Registry Key " + key + " (" + keyAsArray[i] + ") not found!");
                return defValue;
            }
        }

        // A key with no '/' reads the value straight from the current-user root. A non-string
        // value reads as null and falls back to the default.
        String result = regKey.GetValue(keyAsArray[keyAsArray.Length - 1]) as String;
        if (regKey != Registry.CurrentUser)
        {
            regKey.Close();
        }
        if (result == null)
        {
            Debug.LogError("Value of Registry Key " + key + " (" + keyAsArray[keyAsArray.Length - 1] + ") not found!");
            return defValue;
        }

        return result;
    }
}
