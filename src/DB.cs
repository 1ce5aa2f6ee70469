/*
 * Wraps the App42 storage and user services. The static DB class sends each request to one
 * database and hands it a callback object. That object turns App42's success and exception calls
 * into plain C# delegates. USERDETAIL is the JSON-mapped player profile, and JDOC carries a result
 * document with success and error fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LitJson;

using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;
using com.shephertz.app42.paas.sdk.csharp;


[System.Serializable]
public class USERDETAIL
{ 
	/// <summary>
	/// "na" marks a field that has not been filled; other code compares against it before using the
	/// value.
	/// </summary>
	public string name ="na";
	public string age ="na";
	public string agegroup ="na";
	public string gender ="na";
	public string email ="na";
	public string phone ="na";
	public string countrycode ="na";
	public string fbid ="na";
	public string gpgid ="na";


	public string sessiondocid ="na";
	public string scoredocid ="na";

	public string deviceid ="na";
	public string docid ="na";

	public string loginCount ="0";




	
	public USERDETAIL()
	{

		
	}
	/// <summary>
	/// Returns a new object mapped from json; the instance it is called on is left unchanged.
	/// </summary>
	public USERDETAIL FromJSON(string json)
	{
		return JsonMapper.ToObject<USERDETAIL>(json);
	}
	public string ToJSON()
	{
		return JsonMapper.ToJson(this);

	}
	
}

public static class DB
{
	public const string profiledata="UDATA";
	public const string scoredata="SCORES";
	public const string sessions="SESSIONS";
	public const string game123Scores="SCORE123";
	public const string LinePuzzleScores="LinePuzzleScores";
	public const string dailyHits="DailyHits";
	public const string MemoryBuilderDB="MemoryBuilderScoreDB";
	/// <summary>
	/// Every request below targets this database; the other constants are collection names.
	/// </summary>
	public const string DBNAME="MYDB";
	
	static string DEVICEID
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}
	
	/// <summary>
	/// Builds a new StorageService on each access, so every call below uses its own service object.
	/// </summary>
	public static StorageService DBServices
	{
		get
		{
			return App42API.BuildStorageService();	
		}
	}
	/// <summary>
	/// Returns eight letters, four lowercase then four uppercase, each picked on its own from the
	/// array, e.g. "bcadGHEF".
	/// </summary>
	public static string RandomString()
	{
		char[] szEnglishVowelsAndCons = new char[]{'a','b','c','d','e','f','g','h','i','j','h'};
		string str = string.Empty;
		for(int c = 0 ; c < 4; c ++)
		{
			int iRandIndex = Random.Range(0, szEnglishVowelsAndCons.Length-1);
			str += szEnglishVowelsAndCons[iRandIndex];
		}
		for(int c = 0 ; c < 4; c ++)
		{
			int iRandIndex = Random.Range(0, szEnglishVowelsAndCons.Length-1);
			str += szEnglishVowelsAndCons[iRandIndex].ToString().ToUpper();
		}
		return str;
	}
	public static void CreateNewUser ( System.Action<bool,string> callback)
	{
		MPC.userService.CreateUser(DEVICEID,DEVICEID,"gamer_"+RandomString()+"_"+Random.Range(0,100000)+"@games.example",new UserCreateCallBack(callback));
	}
	public static void GetUsersCount( System.Action<bool,string,int> callback)
	{
		MPC.userService.GetAllUsersCount(new UserCountCallBack(callback));
	}
	/// <summary>
	/// Looks up the user whose name is this device's identifier; the reply goes through
	/// UserCreateCallBack, which also copies the email into the shared profile.
	/// </summary>
	public static void FindUser ( System.Action<bool,string> callback)
	{
		MPC.userService.GetUser(DEVICEID,new UserCreateCallBack(callback));
		
	}
	public static void FindDoc( string key, string val, string collectionname,  System.Action<bool,JDOC,string > listener)
	{
		// With a null or empty key no request is sent and the listener is never called, so a
		// caller waiting on it gets no reply.
		if(!string.IsNullOrEmpty(key))
		{
			DBServices.FindDocumentByKeyValue(DBNAME,collectionname,key,val,new DBCallBack(listener));
		}
	}
	/// <summary>
	/// Same lookup, but the result is packed into one JDOC whose success and error fields tell the
	/// outcome.
	/// </summary>
	public static void FindDoc( string key, string val, string collectionname,  System.Action<JDOC > listener)
	{
		if(!string.IsNullOrEmpty(key))
		{
			DBServices.FindDocumentByKeyValue(DBNAME,collectionname,key,val,new DBCallBack2(listener));
		}
	}
	/// <summary>
	/// Finds by document id instead of by a key/value pair.
	/// </summary>
	public static void FindDoc( string did, string collectionname,  System.Action<bool,JDOC,string > listener)
	{
		DBServices.FindDocumentById(DBNAME,collectionname,did,new DBCallBack(listener));
	}
	public static void FindAllDoc(  string collectionname,  System.Action<bool,List<JDOC >,string > listener)
	{
		DBServices.FindAllDocuments(DBNAME,collectionname,new DBListCallBack(listener));
	}
	public static void AddUpdateKey(string collectionname, string docid,Dictionary<string, string> datajson, System.Action<bool,JDOC,string > listener)
	{
		// The map is serialized to JSON and its keys are added to or overwrite those in document
		// docid; the updated document is passed to listener.
		DBServices.AddOrUpdateKeys(DB.DBNAME,collectionname,docid,JsonMapper.ToJson(datajson),new DBCallBack(listener));
	}
	public static void AddUpdateKey(string collectionname,  string docid, Hashtable datajson)
	{
		// No listener is given, so the reply is dropped.
		DBServices.AddOrUpdateKeys(DB.DBNAME,collectionname,docid,JsonMapper.ToJson(datajson),new DBCallBack());
	}
	public static void AddUpdateKey(string collectionname,  string docid, Hashtable datajson, System.Action<bool,JDOC,string > listener)
	{
		DBServices.AddOrUpdateKeys(DB.DBNAME,collectionname,docid,JsonMapper.ToJson(datajson),new DBCallBack(listener));
	}
	
	public static void AddUpdateKey ( string collectionname, string docid, string datajson, System.Action<bool,JDOC,string > listener)
	{
		DBServices.AddOrUpdateKeys(DB.DBNAME,collectionname,docid,datajson,new DBCallBack(listener));
	}
	
	public static void AddUpdateKey ( string collectionname, string docid, Dictionary<string, string> datajson)
	{
		DBServices.AddOrUpdateKeys(DB.DBNAME,collectionname,docid,JsonMapper.ToJson(datajson),new DBCallBack());
	}
	public static void CreateDoc ( string collectionname, Dictionary<string, string> datajson, System.Action<bool,JDOC,string > listener)
	{
		// Logs the JSON about to be inserted.
		Debug.Log(JsonMapper.ToJson(datajson));
		DBServices.InsertJSONDocument(DB.DBNAME,collectionname,JsonMapper.ToJson(datajson),new DBCallBack(listener));
	}
	public static void CreateDoc ( string collectionname, Dictionary<string, string> datajson)
	{
		DBServices.InsertJSONDocument(DB.DBNAME,collectionname,JsonMapper.ToJson(datajson),new DBCallBack());
	}
	
	public static void CreateDoc ( string dbTableName, string datajson,  System.Action<bool,JDOC,string > callback)
	{
		// Only this overload checks for a connection; offline, nothing is sent and callback never
		// runs.
		if ( UTILS.hasnet == true)
		{
			DBServices.InsertJSONDocument(DB.DBNAME,dbTableName,datajson,new DBCallBack(callback));
		}
	}	
	
	public static void CreateDoc( string dbTableName, Dictionary<string, object> data, System.Action<bool,JDOC,string > callback)
	{
		// Hands the dictionary to the SDK as is instead of serializing it here.
		DBServices.InsertJSONDocument(DB.DBNAME,dbTableName,data,new DBCallBack(callback));
	}
}

/// <summary>
/// Turns an App42 storage reply into (success, document, message); a callback built without a
/// listener ignores the reply.
/// </summary>
public class DBCallBack : App42CallBack
{
	public System.Action<bool,JDOC,string> listener;
	public DBCallBack ()
	{
		
	}
	public DBCallBack ( System.Action<bool,JDOC,string> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		Storage objStorage = (Storage)response;
		// Only the first document of the reply is passed on.
		JDOC jd=new JDOC(objStorage.GetJsonDocList()[0]);
		if ( listener!=null)
			listener(true,jd,"success");
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, null,e.Message);
		}

	}
	
}

/// <summary>
/// Reports through a single JDOC: on success the wrapped document gets success true; on exception
/// an empty JDOC carries success false and the exception message in error.
/// </summary>
public class DBCallBack2 : App42CallBack
{
	public System.Action<JDOC> listener;
	public DBCallBack2 ()
	{
		
	}
	public DBCallBack2 ( System.Action<JDOC> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		Storage objStorage = (Storage)response;
		JDOC jd=new JDOC(objStorage.GetJsonDocList()[0]);
		if ( listener!=null) {
			jd.success=true;
			listener(jd);
		}
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			JDOC jd=new JDOC();
			jd.success=false;
			jd.error=e.Message;
			listener(jd );
		}
		
	}
	
}

public class UserCountCallBack : App42CallBack
{
	public System.Action<bool,string,int> listener;
	public UserCountCallBack ()
	{
		
	}
	public UserCountCallBack ( System.Action<bool,string,int> callback)
	{
		listener = callback;
	}
	/// <summary>
	/// Passes the reply's total record count; on exception the count is 0 and the message goes in
	/// the string argument.
	/// </summary>
	public void OnSuccess(object response)
	{
		App42Response appresp = (App42Response)response;		
		if ( listener!=null)
			listener(true, string.Empty,appresp.GetTotalRecords());
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, e.Message,0);
		}

	}
	
}
/// <summary>
/// On success the string argument is the user name, on failure the exception message, so callers
/// must check the flag to tell them apart.
/// </summary>
public class UserSearchCallBack : App42CallBack
{
	public System.Action<bool,string> listener;
	public UserSearchCallBack ()
	{
		
	}
	public UserSearchCallBack ( System.Action<bool,string> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		User userGet = (User)response;
		if ( listener!=null)
			listener(true, userGet.userName);
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, e.Message);
		}

	}
	
}
/// <summary>
/// Same shape as UserSearchCallBack: user name on success, exception message on failure.
/// </summary>
public class LoginCallBack : App42CallBack
{
	public System.Action<bool,string> listener;
	public LoginCallBack ()
	{
		
	}
	public LoginCallBack ( System.Action<bool,string> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		User userGet = (User)response;
		if ( listener!=null)
			listener(true, userGet.userName);
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, e.Message);
		}

	}
	
}
public class UserCreateCallBack : App42CallBack
{
	public System.Action<bool,string> listener;
	public UserCreateCallBack ()
	{
		
	}
	public UserCreateCallBack ( System.Action<bool,string> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		User user = (User)response;
		// The email is copied into the shared profile before the listener runs, so it is updated
		// even when no listener was given.
		MPC.intance.userdetail.email=user.email;
		
		if ( listener!=null)
			listener(true, user.userName);
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, e.Message);
			
		}

	}
	
}



public class DBListCallBack : App42CallBack
{
	public System.Action<bool,List<JDOC>,string> listener;
	public DBListCallBack ()
	{
		
	}
	public DBListCallBack ( System.Action<bool,List<JDOC>,string> callback)
	{
		listener = callback;
	}
	public void OnSuccess(object response)
	{
		Storage objStorage = (Storage)response;
		
		List< JDOC> jdoclist=JDOC.Doclist(objStorage.GetJsonDocList());
		
		// An empty result list is reported as failure with the message "Data count = 0" instead of
		// as success with an empty list.
		if (jdoclist.Count>0) {
			if ( listener!=null)
				listener(true, jdoclist,string.Empty);
		}
		else
		{
			if ( listener!=null)
				listener(false, null,"Data count = 0");
		}
	}
	public void OnException (System.Exception e)
	{
		if ( listener!=null)
		{
			listener( false, null,e.Message);
			
		}
		
	}
	
}


public class JDOC
{
	/// <summary>
	/// These stay false and the text "null" until DBCallBack2 sets them; the other callbacks leave
	/// them at these defaults.
	/// </summary>
	public bool success=false;
	public string error="null";
	public Storage.JSONDocument Doc;
	
	public JDOC()
	{
		
	}
	public JDOC ( Storage.JSONDocument doc)
	{
		Doc=doc;
	}
	
	/// <summary>
	/// Wraps each storage document in order; an empty input gives an empty list.
	/// </summary>
	public static List<JDOC> Doclist(IList<Storage.JSONDocument> docs)
	{
		List<JDOC> ld=new List<JDOC>();
		for ( int i=0; i<docs.Count; i++)
		{
			ld.Add( new JDOC(docs[i]));
		}
		
		return ld;
	}

}
