/*
 * Signs the player in to Facebook with the email read permission and links the account on the
 * server. Login passes the access token to R.AttachFacebookAccount only when the result has no
 * error, was not cancelled and has a raw result; GetAppFreinds fetches the friend list and only
 * logs it.
 */
using api;
using static api.R;
using Facebook.Unity;
using UnityEngine;

namespace system.fb
{
	public static class FacebookInternal
	{
		private static bool _authorized;

		public static void Login()
		{
			var perms = new System.Collections.Generic.List<string>();
			perms.Add("email");
			FB.LogInWithReadPermissions(perms, result =>
			{
				Debug.Log("loginWithReadPermissions: " + FB.IsLoggedIn);
				// Error is checked before Cancelled; in either case nothing is sent to the server.
				if (!string.IsNullOrEmpty(result.Error))
				{
					Debug.Log("err:" + result.Error);
				}
				else if (result.Cancelled)
				{
					Debug.Log("canceled:" + result.Cancelled);
				}
				else if (!string.IsNullOrEmpty(result.RawResult))
				{
					R.AttachFacebookAccount(result.AccessToken.TokenString,
						res => { Debug.Log("AttachFacebookAccount:result=" + res); }, err =>
						{
							
						});
				}
			});
		}

		private static void GetAppFreinds()
		{
			if (!FB.IsLoggedIn)
			{
				return;
			}
            
			FB.API("/me/friends?fields=id,name", HttpMethod.GET, result =>
			{
				Debug.Log("/me/friends::complete");
				Debug.Log("/me/friends: " + result.ResultList + " / " + result.RawResult + " / ");
			}, null);
		}

		private static bool _authRequested = false;
	}
}
