/*
 * HasInternet, hasnet and ConnectionOK all return MPC.ConnectionOK, and DEVICEID returns the
 * device's unique identifier from SystemInfo.
 */
using UnityEngine;
using UnityEngine.UI;


public class UTILS {

    public static bool HasInternet
    {
        get
        {

            return (MPC.ConnectionOK);


        }
    }

    public static bool hasnet { get { return (MPC.ConnectionOK); } }
    public static bool ConnectionOK {
        get { return (MPC.ConnectionOK); } }
    public static string DEVICEID{
        get {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }


}
