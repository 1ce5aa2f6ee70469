// In-memory replacement for the App42 cloud service (ShepHertz App42 storage service).
// JSON documents live in static state of this process; callbacks are invoked synchronously.
using System;
using System.Collections.Generic;
using LitJson;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.storage
{
	public class Storage : App42Response
	{
		internal readonly List<JSONDocument> docs = new List<JSONDocument>();

		public IList<JSONDocument> GetJsonDocList()
		{
			return docs;
		}

		public class JSONDocument
		{
			public string jsonDoc;
			public string docId;
		}
	}

	public class StorageService
	{
		public void InsertJSONDocument(string dbName, string collectionName, string json, App42CallBack callBack)
		{
			JsonData doc = Parse(json, callBack);
			if (doc == null)
				return;
			var key = (dbName, collectionName);
			if (!App42Store.Collections.TryGetValue(key, out var collection))
				App42Store.Collections[key] = collection = new Dictionary<string, JsonData>();
			string docId = Guid.NewGuid().ToString("N");
			collection[docId] = doc;
			Answer(new[] { new KeyValuePair<string, JsonData>(docId, doc) }, "", callBack);
		}

		public void InsertJSONDocument(string dbName, string collectionName, Dictionary<string, object> json, App42CallBack callBack)
		{
			InsertJSONDocument(dbName, collectionName, json == null ? null : JsonMapper.ToJson(json), callBack);
		}

		public void FindDocumentByKeyValue(string dbName, string collectionName, string key, string value, App42CallBack callBack)
		{
			var found = new List<KeyValuePair<string, JsonData>>();
			foreach (var entry in Documents(dbName, collectionName))
			{
				if (key == null || !entry.Value.ContainsKey(key))
					continue;
				JsonData v = entry.Value[key];
				string text = v == null ? "null" : v.IsString ? (string)v : v.ToJson();
				if (text == value)
					found.Add(entry);
			}
			Answer(found, "No document with key '" + key + "' and value '" + value + "' in collection '" + collectionName + "' of database '" + dbName + "'.", callBack);
		}

		public void FindDocumentById(string dbName, string collectionName, string docId, App42CallBack callBack)
		{
			var found = new List<KeyValuePair<string, JsonData>>();
			foreach (var entry in Documents(dbName, collectionName))
				if (entry.Key == docId)
					found.Add(entry);
			Answer(found, "No document with id '" + docId + "' in collection '" + collectionName + "' of database '" + dbName + "'.", callBack);
		}

		public void FindAllDocuments(string dbName, string collectionName, App42CallBack callBack)
		{
			Answer(Documents(dbName, collectionName), "Collection '" + collectionName + "' of database '" + dbName + "' is empty or does not exist.", callBack);
		}

		public void AddOrUpdateKeys(string dbName, string collectionName, string docId, string json, App42CallBack callBack)
		{
			JsonData update = Parse(json, callBack);
			if (update == null)
				return;
			if (!App42Store.Collections.TryGetValue((dbName, collectionName), out var collection) || docId == null || !collection.TryGetValue(docId, out var doc))
			{
				callBack?.OnException(new Exception("No document with id '" + docId + "' in collection '" + collectionName + "' of database '" + dbName + "'."));
				return;
			}
			foreach (string k in update.Keys)
				doc[k] = update[k];
			Answer(new[] { new KeyValuePair<string, JsonData>(docId, doc) }, "", callBack);
		}

		static IEnumerable<KeyValuePair<string, JsonData>> Documents(string dbName, string collectionName)
		{
			if (App42Store.Collections.TryGetValue((dbName, collectionName), out var collection))
				return collection;
			return new Dictionary<string, JsonData>();
		}

		// Parses a JSON object; on failure reports to the callback and returns null.
		static JsonData Parse(string json, App42CallBack callBack)
		{
			JsonData doc = null;
			string error = null;
			try
			{
				doc = JsonMapper.ToObject(json);
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			if (doc != null && doc.IsObject)
				return doc;
			callBack?.OnException(new Exception(error == null ? "JSON is not a JSON object: " + json : "JSON does not parse: " + error));
			return null;
		}

		static void Answer(IEnumerable<KeyValuePair<string, JsonData>> entries, string notFound, App42CallBack callBack)
		{
			var storage = new Storage();
			foreach (var entry in entries)
				storage.docs.Add(new Storage.JSONDocument { docId = entry.Key, jsonDoc = entry.Value.ToJson() });
			storage.totalRecords = storage.docs.Count;
			if (storage.docs.Count == 0)
				callBack?.OnException(new Exception(notFound));
			else
				callBack?.OnSuccess(storage);
		}
	}
}
