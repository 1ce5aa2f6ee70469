// In-memory replacement for the App42 cloud service (ShepHertz App42 storage and user services).
// The real server is not available, so all data lives in static state of this process and every
// callback is invoked synchronously before the call returns. Single-threaded use only.
using System;
using System.Collections.Generic;
using LitJson;
using com.shephertz.app42.paas.sdk.csharp.storage;
using com.shephertz.app42.paas.sdk.csharp.user;

namespace com.shephertz.app42.paas.sdk.csharp
{
	public interface App42CallBack
	{
		void OnSuccess(object response);
		void OnException(Exception e);
	}

	public class App42Response
	{
		internal int totalRecords;

		public int GetTotalRecords()
		{
			return totalRecords;
		}
	}

	public static class App42API
	{
		public static StorageService BuildStorageService()
		{
			return new StorageService();
		}

		public static UserService BuildUserService()
		{
			return new UserService();
		}
	}

	// The shared store: (database, collection) -> docId -> document, and userName -> account.
	internal static class App42Store
	{
		internal static readonly Dictionary<(string db, string collection), Dictionary<string, JsonData>> Collections = new Dictionary<(string db, string collection), Dictionary<string, JsonData>>();
		internal static readonly Dictionary<string, (string password, string email)> Users = new Dictionary<string, (string password, string email)>();
	}
}
