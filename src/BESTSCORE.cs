/*
 * Keeps a per-game best score, cloud document id and record count in PlayerPrefs, and pushes a new
 * best to the App42 collection named after the game. UpdateScore sets the shared game name that
 * every key is built from. It then either updates the known document or looks one up by device id,
 * creating it when the lookup fails. Every successful write ends in OnUpdateDataResult, which
 * saves the server's values locally.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class BESTSCORE
{
	/// <summary>
	/// Shared by all instances and the static properties; the last name passed to UpdateScore
	/// decides which PlayerPrefs keys are read and written.
	/// </summary>
	static string gameName=string.Empty;
	public static int Best 
	{
		get
		{
			// For game "Snake" the key is "SnakeBESTSCORE"; with no key stored this returns 0, so
			// a first score of 0 or more passes the check in UpdateScore.
			string  key=gameName+"BESTSCORE";
			if ( PlayerPrefs.HasKey (key))
			{
				return PlayerPrefs.GetInt (key);	
			}
			else
				return 0;
		}
		set
		{
			string key=gameName+"BESTSCORE";
			PlayerPrefs.SetInt(key,value);
			PlayerPrefs.Save();	
		}
	}
	
	public static string docId
	{
		get
		{
			string key=gameName+"bestscoredocid";
			if ( PlayerPrefs.HasKey(key))
			{
				return PlayerPrefs.GetString(key);
			}
			else 
				return string.Empty;
		}
		set
		{
			string key=gameName+"bestscoredocid";
			PlayerPrefs.SetString(key,value);
			PlayerPrefs.Save();
		}
	}
	public static int RecordCounts 
	{
		
		get
		{

			string key=gameName+"Records";
			if ( PlayerPrefs.HasKey (key)) {
				return PlayerPrefs.GetInt (key);
			}
			else
				return 0;
		}
		set
		{
			string key=gameName+"Records";
			PlayerPrefs.SetInt(key,value);
			PlayerPrefs.Save();
		}
	}
	
	public int bestscore;
	
	public BESTSCORE()
	{
		
	}
	public void UpdateScore( int bestscr, string gamename)
	{
		gameName=gamename;
		if ( UTILS.hasnet)
		{
			bestscore=bestscr;
			// Ties pass too, so an equal score is sent again.
			if ( bestscr>=BESTSCORE.Best)
			{
				
				if(  BESTSCORE.docId != string.Empty)
				{
					Dictionary<string,string> dic=new Dictionary<string, string>();
					dic.Add("best",this.bestscore.ToString() );
					// "na" is the unset default in USERDETAIL, so a username is only sent once one
					// has been set.
					if ( MPC.intance.userdetail.name!="na")
						dic.Add("username", MPC.intance.userdetail.name);
					
					DB.AddUpdateKey(gameName, docId, dic ,OnUpdateDataResult);
				}
				else
				{
					DB.FindDoc("device",UTILS.DEVICEID,gameName,FindRecordResult);
				}
			}
		}
	}
	
	public void OnUpdateDataResult ( bool success, JDOC doc, string error)
	{
			if ( success)
			{
				
				Dictionary<string,string> dc=JsonMapper.ToObject<Dictionary<string,string>>(doc.Doc.jsonDoc);
			if( dc.ContainsKey("RecordCounts"))
				BESTSCORE.RecordCounts=int.Parse(dc["RecordCounts"]);
			// Best and docId are saved only after the server confirms, so a failed write leaves
			// the old best in place and the next equal or higher score retries.
			BESTSCORE.Best=bestscore;
			BESTSCORE.docId=doc.Doc.docId;
			}
	}
	
	public void FindRecordResult (bool success, JDOC doc, string error)
	{
		if(success)
		{
			Dictionary<string,string> dc=JsonMapper.ToObject<Dictionary<string,string>>(doc.Doc.jsonDoc);
			
			if( dc.ContainsKey("RecordCounts"))
				BESTSCORE.RecordCounts=int.Parse(dc["RecordCounts"] );
			BESTSCORE.docId=doc.Doc.docId;
		}
		else
		{
			Dictionary<string,string> dic=new Dictionary<string, string>();
			dic.Add("device",UTILS.DEVICEID);
			// A new document starts its count at "0" and carries the current score.
			dic.Add("RecordCounts","0" );
			dic.Add("best",this.bestscore.ToString() );
			if ( MPC.intance.userdetail.name!="na")
				dic.Add("username", MPC.intance.userdetail.name);
			

			
			DB.CreateDoc(gameName, JsonMapper.ToJson(dic),OnUpdateDataResult);
		}
	}
}
