/*
 * Gives the native controller a Java FacebookProvider proxy. authorize records the callback and
 * the permissions; then, on the Unity main thread, it initialises the Facebook SDK and logs in.
 * The result is reported to the Java callback as success or error, the token is kept for
 * getAccessToken, and the user is logged out again.
 */
using UnityEngine;

namespace PelraRel {
	public class FunzayFacebookProvider : AndroidJavaProxy {
		private AndroidJavaObject mCallback;
		private string mPermissions = string.Empty;
		private string mAccessToken = string.Empty;
		
		public FunzayFacebookProvider() : base("com.talritec.fzmobile.facebook.FacebookProvider") {
		}
		
		public static void ConnectToFacebook(AndroidJavaObject fzController) {
			fzController.Call("setFacebookProvider", new FunzayFacebookProvider());
		}
		
		public void authorize(AndroidJavaObject activity, AndroidJavaObject permissions, AndroidJavaObject callback) {
			mCallback = callback;
			
			// Joins the Java list with commas, e.g. ["a","b"] becomes "a,b", with Substring(1)
			// dropping the leading comma. An empty list leaves the string empty.
			int count = permissions.Call<int>("size");
			mPermissions = string.Empty;
			if (count > 0) {
				for(int i = 0; i < count; i++) {
					mPermissions += "," + permissions.Call<string>("get", i);
				}
				mPermissions = mPermissions.Substring(1);
			}
			
			Funzay.RunOnMainThread(OnAuthorize);
		}
		
		public void onActivityResult(AndroidJavaObject activity, int requestCode, int resultCode, AndroidJavaObject data) {
		}
		
		public string getAccessToken() {
			return mAccessToken;
		}
		
		/// <summary>
		/// The callback is used once, then disposed and cleared, so a second result without a new
		/// authorize reaches no Java callback.
		/// </summary>
		void AuthCallback (FBResult result)
		{
			if (FB.IsLoggedIn) {
				mAccessToken = FB.AccessToken;
				Debug.Log("Funzay was logged in");

				if (mCallback != null) {
					mCallback.Call("onSuccess");
				}
			} else {
				Debug.Log("User cancelled funzay facebook authorisation");
				mAccessToken = string.Empty;

				if (mCallback != null) {
					mCallback.Call("onError");
				}
			}
			if (mCallback != null) {
				mCallback.Dispose();
				mCallback = null;
			}
			// Logout the user after authorisation.
			FB.Logout();

		}

		void FBInitCallback() {
			// Start with login
			FB.Login(mPermissions, AuthCallback);
		}

		void OnAuthorize() {
			// The app id is read from a Java constant, and the other FB.Init arguments are passed
			// as they stand.
			FB.Init(FBInitCallback, new AndroidJavaClass("com.talritec.fzmobile.Constants").GetStatic<string>("FACEBOOK_APP_ID"), true, true, true, false, true, null, null);
		}
	}
}
