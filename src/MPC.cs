using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.user;

/// <summary>
/// Kept across scenes, one at a time. At start, while connected, it signs the device in to the
/// cloud, creating the account if needed, then finds or creates the device's profile. It also
/// sends the analytics events.
/// </summary>
public class MPC : MonoBehaviour
{
	public static MPC intance;
	public USERDETAIL userdetail = new USERDETAIL ();
	public static UserService userService;
	public static string ProfiledocId = string.Empty;

	public static bool ConnectionOK {
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	void Awake()
	{
		if (intance != null && intance != this) {
			Destroy (gameObject);
			return;
		}
		intance = this;
		DontDestroyOnLoad (gameObject);
		userService = App42API.BuildUserService ();
	}

	void Start()
	{
		if (intance == this && ConnectionOK) {
			DB.FindUser (OnUserFound);
		}
	}

	void OnUserFound(bool success, string result)
	{
		if (success) {
			OnSignedIn (result);
		} else {
			DB.CreateNewUser (OnUserCreated);
		}
	}

	void OnUserCreated(bool success, string result)
	{
		if (success) {
			OnSignedIn (result);
		}
	}

	void OnSignedIn(string userName)
	{
		userdetail.name = userName;
		DB.FindDoc ("deviceid", UTILS.DEVICEID, DB.profiledata, OnProfileFound);
	}

	void OnProfileFound(bool success, JDOC doc, string error)
	{
		if (success) {
			userdetail = userdetail.FromJSON (doc.Doc.jsonDoc);
			ProfiledocId = doc.Doc.docId;
		} else {
			userdetail.deviceid = UTILS.DEVICEID;
			DB.CreateDoc (DB.profiledata, userdetail.ToJSON (), OnProfileCreated);
		}
	}

	void OnProfileCreated(bool success, JDOC doc, string error)
	{
		if (success) {
			ProfiledocId = doc.Doc.docId;
		}
	}

	public static void SendAnalyticData(string eventName, string[] keys = null, object[] values = null)
	{
		Dictionary<string, object> data = new Dictionary<string, object> ();
		if (keys != null) {
			for (int i = 0; i < keys.Length; i++) {
				data.Add (keys [i], values [i]);
			}
		}
		Analytics.CustomEvent (eventName, data);
	}
}
