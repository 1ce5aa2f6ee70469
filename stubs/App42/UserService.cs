// In-memory replacement for the App42 cloud service (ShepHertz App42 user service).
// Accounts live in static state of this process; callbacks are invoked synchronously.
using System;
using com.shephertz.app42.paas.sdk.csharp;

namespace com.shephertz.app42.paas.sdk.csharp.user
{
	public class User
	{
		public string userName;
		public string email;
	}

	public class UserService
	{
		public void CreateUser(string userName, string password, string email, App42CallBack callBack)
		{
			if (userName == null || App42Store.Users.ContainsKey(userName))
			{
				callBack?.OnException(new Exception("User '" + userName + "' already exists or the name is missing."));
				return;
			}
			App42Store.Users[userName] = (password, email);
			callBack?.OnSuccess(new User { userName = userName, email = email });
		}

		public void GetUser(string userName, App42CallBack callBack)
		{
			if (userName == null || !App42Store.Users.TryGetValue(userName, out var account))
			{
				callBack?.OnException(new Exception("User '" + userName + "' does not exist."));
				return;
			}
			callBack?.OnSuccess(new User { userName = userName, email = account.email });
		}

		public void GetAllUsersCount(App42CallBack callBack)
		{
			callBack?.OnSuccess(new App42Response { totalRecords = App42Store.Users.Count });
		}
	}
}
