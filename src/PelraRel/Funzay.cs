/*
 * Connects a Unity game to an Android view and its controller through JNI. Start reads the player
 * level, version and support id from an IFzProvider component on the same GameObject, then posts
 * InitFunzayAndroid to the Android UI thread. That method either reuses the view or adds a new
 * one, starts the service, registers the callback proxy and stores the controller. Calls from
 * other threads, and calls made before the controller exists, go into a locked static queue that
 * Update drains on the Unity main thread once the controller is set. Update also sends the Escape
 * key and the first typed character to the view as Android key events, and the event methods pass
 * each notification to every registered IFzObserver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PelraRel.MiniJSON;
using UnityEngine;
using System.Linq;


namespace PelraRel {
	/// <summary>
	/// The native handles, the queue, the observers and isStarted are all static, so every instance
	/// of this component shares them, and only the first Start that finds a provider initialises.
	/// </summary>
	public class Funzay : MonoBehaviour
	{
		/// <summary>
		/// Path strings for ShowFunzay(string). The empty default makes that overload fall back to
		/// the parameterless ShowFunzay.
		/// </summary>
		public const string FZ_LOCATION_SUPPORT_FAQ		= "/support/faq";
		public const string FZ_LOCATION_SUPPORT_NEW			= "/support/new";
		public const string FZ_LOCATION_SUPPORT_HISTORY	= "/support/history";
		public const string FZ_LOCATION_GAMES				= "/games";
		public const string FZ_LOCATION_NEWSFEED			= "/newsfeed";
		public const string FZ_LOCATION_PROFILE			= "/profile";
		public const string FZ_LOCATION_FORUM				= "/forum";
		public const string FZ_LOCATION_DEFAULT			= "";
		public const string FZ_LOCATION_CLANS				= "/clans";
		public const string FZ_LOCATION_NEWS				= "/news";

		/// <summary>
		/// Used both to look up an existing view in the activity and to tag a newly created one, so
		/// a repeated init finds the first view instead of adding a second.
		/// </summary>
		static int FzViewId = 3957041;

		/// <summary>
		/// Assigned in InitFunzayAndroid. Most wrappers below test _fzController for null and queue
		/// themselves instead of calling while it is unset.
		/// </summary>
		private static AndroidJavaObject _fzView;
		private static AndroidJavaObject _fzController;
		/// <summary>
		/// Created once and reused, so a repeated init registers the same proxy object.
		/// </summary>
		private static FunzayAndroidCallback funzayCallback = null;

		// Queue for method calling in main thread
		private static Queue<RunnableDelegate> MainThreadQueue = new Queue<RunnableDelegate>();

				// Observers list
		public static List<IFzObserver> ObserverList = new List<IFzObserver>();

		/// <summary>
		/// Add the observer.
		/// </summary>
		/// <param name="observer">Observer.</param>
		public static void AddObserver(IFzObserver observer) {
			// List.Add accepts duplicates, so an observer added twice receives every event twice.
			ObserverList.Add(observer);
		}

		/// <summary>
		/// Remove the observer.
		/// </summary>
		/// <param name="observer">Observer.</param>
		public static void RemoveObserver(IFzObserver observer) {
			// List.Remove drops only the first occurrence of the observer.
			ObserverList.Remove(observer);
		}


		/// <summary>
		/// Runs on the Android UI thread, posted from Start. If the view is found by id, only the
		/// level is updated. Otherwise it starts the service with the settings extra and adds a new
		/// view. In both cases it then attaches the callback, enables sharing, takes the controller
		/// and installs the Facebook provider.
		/// </summary>
		private void InitFunzayAndroid(string consumer, string secret, string domain, string version, int level) {
			AndroidJavaObject theActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject settings = new AndroidJavaObject("com.talritec.fzmobile.common.Settings", consumer, secret, domain, version, level.ToString(), true);
			try {
				// Any exception from the JNI lookup is treated as "no view found", which leads to
				// the create branch.
				_fzView = theActivity.Call<AndroidJavaObject>("findViewById", FzViewId);
			} catch (Exception) {
				_fzView = null;
			}
			
			if (_fzView != null) {
				// If no earlier init has set _fzController, this call is queued and applied by
				// Update after the controller is assigned below.
				SetPlayerLevel(level);
			} else {
				AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", theActivity, new AndroidJavaClass("com.talritec.fzmobile.service.FzService"));
				intent.Call<AndroidJavaObject>("putExtra", new AndroidJavaClass("com.talritec.fzmobile.Constants").GetStatic<string>("KEY_SETTINGS"), settings);
				theActivity.Call<AndroidJavaObject>("startService", intent);
				intent.Dispose();
	
				_fzView = new AndroidJavaObject("com.talritec.fzmobile.fzview.FzView", theActivity);
				_fzView.Call("setId", FzViewId);
				// -1 is Android's MATCH_PARENT for both width and height, so the view fills the
				// activity content.
				AndroidJavaObject layoutParams = new AndroidJavaObject("android.view.ViewGroup$LayoutParams", -1, -1);
				theActivity.Call("addContentView", _fzView, layoutParams);
				layoutParams.Dispose();
			}
			if (funzayCallback == null) {
				funzayCallback = new FunzayAndroidCallback();
			}
			_fzView.Call("addObserver", funzayCallback);
			_fzView.Call("setShareable", true);
			// Once the controller is assigned, Update starts draining the queue.
			_fzController = _fzView.Call<AndroidJavaObject>("getController");
			FunzayFacebookProvider.ConnectToFacebook(_fzController);
			
			theActivity.Dispose();
			settings.Dispose();
			
			// make callback onFunzayLoaded()
			RunOnMainThread(delegate {
				// Runs later from the queue on the Unity main thread. This method itself runs on
				// the Android UI thread, and GetComponent is a Unity API call.
				IFzProvider Provider = GetComponent(typeof(IFzProvider)) as IFzProvider;
				if (Provider != null) {
					Provider.onFunzayLoaded();
				}
			});
		}

		/// <summary>
		/// Raised only by OnUdidChanged. The public event forwards add and remove to this private
		/// field, so only this class can raise it.
		/// </summary>
		private static event EventHandler<FzUdidEventArgs> _fzUdidChanged;
		public static event EventHandler<FzUdidEventArgs> FzUdidChanged {
			add { _fzUdidChanged += value; }
			remove { _fzUdidChanged -= value; }
		}
		
		/// <summary>
		/// Update keeps calling Start every frame until this is set, which happens only after an
		/// IFzProvider is found.
		/// </summary>
		static bool isStarted = false;
		
		#region Android key code mapping
		/// <summary>
		/// Maps each typed character to the name of an android.view.KeyEvent field. Shifted symbols
		/// share the code of their base key, e.g. '!' maps to KEYCODE_1 and '{' maps to
		/// KEYCODE_LEFT_BRACKET.
		/// </summary>
		static Dictionary<char, string> androidKeyMap = new Dictionary<char, string>()
		{{'a', "KEYCODE_A"}, {'b', "KEYCODE_B"}, {'c', "KEYCODE_C"}, {'d', "KEYCODE_D"}, {'e', "KEYCODE_E"}, {'f', "KEYCODE_F"}, {'g', "KEYCODE_G"}
		, {'h', "KEYCODE_H"}, {'i', "KEYCODE_I"}, {'j', "KEYCODE_J"}, {'k', "KEYCODE_K"}, {'l', "KEYCODE_L"}, {'m', "KEYCODE_M"}, {'n', "KEYCODE_N"}
		, {'o', "KEYCODE_O"}, {'p', "KEYCODE_P"}, {'q', "KEYCODE_Q"}, {'r', "KEYCODE_R"}, {'s', "KEYCODE_S"}, {'t', "KEYCODE_T"}, {'u', "KEYCODE_U"}
		, {'v', "KEYCODE_V"}, {'w', "KEYCODE_W"}, {'x', "KEYCODE_X"}, {'y', "KEYCODE_Y"}, {'z', "KEYCODE_Z"}
		, {'0', "KEYCODE_0"}, {'1', "KEYCODE_1"}, {'2', "KEYCODE_2"}, {'3', "KEYCODE_3"}, {'4', "KEYCODE_4"}, {'5', "KEYCODE_5"}, {'6', "KEYCODE_6"}, {'7', "KEYCODE_7"}, {'8', "KEYCODE_8"}, {'9', "KEYCODE_9"}
		, {'`', "KEYCODE_GRAVE"}, {'-', "KEYCODE_MINUS"}, {'=', "KEYCODE_EQUALS"}, {'[', "KEYCODE_LEFT_BRACKET"}, {']', "KEYCODE_RIGHT_BRACKET"}, {'\\', "KEYCODE_BACKSLASH"}, {';', "KEYCODE_SEMICOLON"}, {'\'', "KEYCODE_APOSTROPHE"}, {',', "KEYCODE_COMMA"}, {'.', "KEYCODE_PERIOD"}, {'/', "KEYCODE_SLASH"}
		, {'A', "KEYCODE_A"}, {'B', "KEYCODE_B"}, {'C', "KEYCODE_C"}, {'D', "KEYCODE_D"}, {'E', "KEYCODE_E"}, {'F', "KEYCODE_F"}, {'G', "KEYCODE_G"}
		, {'H', "KEYCODE_H"}, {'I', "KEYCODE_I"}, {'J', "KEYCODE_J"}, {'K', "KEYCODE_K"}, {'L', "KEYCODE_L"}, {'M', "KEYCODE_M"}, {'N', "KEYCODE_N"}
		, {'O', "KEYCODE_O"}, {'P', "KEYCODE_P"}, {'Q', "KEYCODE_Q"}, {'R', "KEYCODE_R"}, {'S', "KEYCODE_S"}, {'T', "KEYCODE_T"}, {'U', "KEYCODE_U"}
		, {'V', "KEYCODE_V"}, {'W', "KEYCODE_W"}, {'X', "KEYCODE_X"}, {'Y', "KEYCODE_Y"}, {'Z', "KEYCODE_Z"}
		, {')', "KEYCODE_0"}, {'!', "KEYCODE_1"}, {'@', "KEYCODE_2"}, {'#', "KEYCODE_3"}, {'$', "KEYCODE_4"}, {'%', "KEYCODE_5"}, {'^', "KEYCODE_6"}, {'&', "KEYCODE_7"}, {'*', "KEYCODE_8"}, {'(', "KEYCODE_9"}
		, {'~', "KEYCODE_GRAVE"}, {'_', "KEYCODE_MINUS"}, {'+', "KEYCODE_EQUALS"}, {'{', "KEYCODE_LEFT_BRACKET"}, {'}', "KEYCODE_RIGHT_BRACKET"}, {'|', "KEYCODE_BACKSLASH"}, {':', "KEYCODE_SEMICOLON"}, {'"', "KEYCODE_APOSTROPHE"}, {'<', "KEYCODE_COMMA"}, {'>', "KEYCODE_PERIOD"}, {'?', "KEYCODE_SLASH"}
		, {'\t', "KEYCODE_TAB"}, {'\n', "KEYCODE_ENTER"}, {'\b', "KEYCODE_DEL"}, {' ', "KEYCODE_SPACE"}
		};
		/// <summary>
		/// Characters that SendKeyToFunzayFromChar sends with META_SHIFT_ON. For example, 'A'
		/// becomes KEYCODE_A with the shift flag, while 'a' becomes KEYCODE_A with meta state 0.
		/// </summary>
		static char[] androidModifierArr = new char[] {
		'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z', ')', '!', '@', '#', '$', '%', '^', '&', '*', '(', '~', '_', '+', '{', '}', '|', ':', '"', '<', '>', '?'};
		
		/// <summary>
		/// Without an IFzProvider it logs an error and leaves isStarted false. Init is posted to
		/// the UI thread, so it completes asynchronously after Start has returned.
		/// </summary>
		void Start(){
			if (GetComponent(typeof(IFzProvider)) == null) {
				Debug.LogError("IFzObserver is null. Funzay MonoBehaviour must have component implementation of IFzProvider.");
			}
			
			if ((!isStarted) && (GetComponent(typeof(IFzProvider)) != null)) {
				IFzProvider Provider = GetComponent(typeof(IFzProvider)) as IFzProvider;
				int level = Provider.getPlayerLevel();
				string version = Provider.getVersion();
				
				string consumer = FunzaySettings.AndroidConsumerKey;
				string secret = FunzaySettings.AndroidConsumerSecret;
				string domainName = FunzaySettings.DomainName;
				AndroidJavaObject theActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
				// The lambda captures local copies of the settings and provider values read above.
				theActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
				{
					InitFunzayAndroid(consumer, secret, domainName, version, level);
				}));
				theActivity.Dispose();
				
				// If the UI thread has not yet set _fzController, this call is queued and retried
				// from Update.
				SetSupportId(Provider.getSupportId(), Provider.getSupportExtra());
				isStarted = true;
			}
		}
		#endregion Android key code mapping
		
		/// <summary>
		/// Runs once per frame. It first finishes initialisation, then drains the queue once the
		/// controller exists, then forwards Escape as Android BACK, and otherwise forwards one
		/// typed character.
		/// </summary>
		void Update(){
			if (!isStarted) {
				Start();
				return;
			}
			
			// Until the controller exists the queue is not touched, so deferred calls build up in
			// it.
			if ( _fzController == null ) {
				return;
			}

			// run occured methods
			while(true) {
				// Each entry is dequeued under the lock but invoked outside it, so a delegate may
				// call RunOnMainThread itself. Anything it enqueues is run by this same loop.
				RunnableDelegate method;
				lock (MainThreadQueue) {
					if (MainThreadQueue.Count == 0) {
						break;
					}
					method = MainThreadQueue.Dequeue();
				}
				if (method != null) {
					method();
				}
			}
			
			if (Input.GetKeyDown(KeyCode.Escape) && IsReady() && _fzView != null) {
				AndroidJavaClass keyEventClass = new AndroidJavaClass("android.view.KeyEvent");
				int androidKeyCode = keyEventClass.GetStatic<int>("KEYCODE_BACK");
				int androidActionCode = keyEventClass.GetStatic<int>("ACTION_DOWN");
				keyEventClass.Dispose();
				// If the view reports that it handled BACK, the frame ends without forwarding
				// typed text.
				if (_fzView.Call<bool>("onKeyDown", androidKeyCode, new AndroidJavaObject("android.view.KeyEvent", androidActionCode, androidKeyCode))) {
					return;
				}
			}
			
			// Only the first character of this frame's input is sent; e.g. an inputString of "ab"
			// sends just 'a'.
			if (Input.inputString.Length > 0 && IsReady() && _fzView != null) {
				SendKeyToFunzayFromChar(Input.inputString[0]);
				return;
			}
		}
		
		#region Android or IOS Application Events
		void OnApplicationPause(bool pauseStatus) {
			if (_fzView != null) {
				// For example, pauseStatus true calls the view's onPause and false calls onResume.
				_fzView.Call(pauseStatus ? "onPause" : "onResume");
			}
		}
		
		/// <summary>
		/// Stops the service started in InitFunzayAndroid, using an intent built the same way.
		/// </summary>
		void OnApplicationQuit() {
			AndroidJavaObject theActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", theActivity, new AndroidJavaClass("com.talritec.fzmobile.service.FzService"));
			theActivity.Call<bool>("stopService", intent);
			theActivity.Dispose();
			intent.Dispose();
		}
		#endregion Android or IOS Application Events
		
		#region Native code calls
		/// <summary>
		/// True only once InitFunzayAndroid has set both handles.
		/// </summary>
		public static bool IsReady() {
			return (_fzView != null) && (_fzController != null);
		}
		
		public static int GetNumberOfEvents() {
			// Before init this returns 0 at once; like the other getters, it does not queue
			// itself.
			return (_fzController != null ? _fzController.Call<int>("getNumberOfEvents") : 0);
		}
		
		public static string GetUDID() {
			// Returns null before init.
			return (_fzController != null ? _fzController.Call<string>("getUDID") : null);
		}
		
		/// <summary>
		/// The setters and show calls below follow this pattern: they call the controller directly
		/// once it exists, and otherwise re-queue themselves with the same arguments. The data
		/// arrives later through the callback proxy and is read with GetUserData.
		/// </summary>
		public static void RequestUserData() {
			if (_fzController != null) {
				_fzController.Call("getUserData");
			} else {
				RunOnMainThread(delegate {
					RequestUserData();
				});
			}
		}
		
		public static string GetUserData() {
			// Returns what onUserData last stored. It stays empty until the Java side answers a
			// request.
			return FunzayAndroidCallback.UserData;
		}
		
		public static void SavePayment(string productId, string isoCurrency, double price, string subjectCurrency, double subjectAmount) {
			if (_fzController != null) {
				// Both prices are wrapped in java.lang.Double objects rather than passed as
				// primitive doubles.
				_fzController.Call("savePayment", productId, isoCurrency, new AndroidJavaObject("java.lang.Double", price), subjectCurrency, new AndroidJavaObject("java.lang.Double", subjectAmount));
			} else {
				RunOnMainThread(delegate {
					SavePayment(productId, isoCurrency, price, subjectCurrency, subjectAmount);
				});
			}
		}
		
		public static void SetNotificationsAllowed(bool allow) {
			if (_fzController != null) {
				_fzController.Call("setNotificationsAllowed", allow);
			} else {
				RunOnMainThread(delegate {
					SetNotificationsAllowed(allow);
				});
			}
		}
		
		public static void SetPlayerLevel(int level) {
			if (_fzController != null) {
				_fzController.Call("setPlayerLevel", level);
			} else {
				RunOnMainThread(delegate {
					SetPlayerLevel(level);
				});
			}
		}
		
		public static void SetPushesAllowed(bool allow) {
			if (_fzController != null) {
				_fzController.Call("setPushesAllowed", allow);
			} else {
				RunOnMainThread(delegate {
					SetPushesAllowed(allow);
				});
			}
		}
		
		/// <summary>
		/// Sets the support id
		/// </summary>
		/// <param name="supportId"> </param>
		public static void SetSupportId(string supportId) {
			SetSupportId(supportId, null);
		}
		
		/// <summary>
		/// supportExtra is sent only when not null, so the one-argument overload sends just the id.
		/// </summary>
		public static void SetSupportId(string supportId, string supportExtra) {
			if (_fzController != null) {
				_fzController.Call("setSupportId", supportId);
				if (supportExtra != null) {
					_fzController.Call("setSupportExtra", supportExtra);
				}
			} else {
				RunOnMainThread(delegate {
					SetSupportId(supportId, supportExtra);
				});
			}
		}
		
		/// <summary>
		/// Gets the number of news
		/// </summary>
		public static int GetNewsNumber() {
			// Returns 0 before init.
			int num = 0;
			if (_fzController != null) {
				num = _fzController.Call<int>("getNumberOfNews");
			}
			return num;
		}
		
		/// <summary>
		/// Shows Funzay.
		/// </summary>
		public static void ShowFunzay() {

			if (_fzController != null) {
				_fzController.Call("showFunzay");
			} else {
				RunOnMainThread(delegate {
					ShowFunzay();
				});
			}
		}

		/// <summary>
		/// Shows Funzay.
		/// </summary>
		public static void ShowFunzay(string location) {
			// A null or empty location, including FZ_LOCATION_DEFAULT, opens the default screen
			// through the parameterless overload.
			if ((location == null) || (location.Length == 0)) {
				ShowFunzay();
				return;
			}
			if (_fzController != null) {
				// The path is wrapped in a Java Constants$Location object, and "game" is passed
				// unchanged as the second argument.
				AndroidJavaObject pathObject = new AndroidJavaObject("com.talritec.fzmobile.Constants$Location", location);
				_fzController.Call("showFunzay", pathObject, "game");
				pathObject.Dispose();
			} else {
				RunOnMainThread(delegate {
					ShowFunzay(location);
				});
			}
		}
		#endregion Native code calls

		public static void RunOnMainThread(RunnableDelegate runnable) {
			// Locks the queue so Java callback threads and the Unity thread can both enqueue.
			// Nothing runs until Update sees a non-null controller.
			lock (MainThreadQueue) {
				MainThreadQueue.Enqueue(runnable);
			}
		}
		
		/// <summary>
		/// Commands processing
		/// </summary>
		/// <param name="data">Message</param>
		public void OnJsCommand(string data) {
			// Expects a JSON object with a string "command" and a list "params"; e.g.
			// {"command":"x","params":[1]} calls executeCommand("x", [1]) on each observer. A
			// missing key throws KeyNotFoundException, and a value of another type throws
			// InvalidCastException.
			Dictionary<string, object> message = (Dictionary<string, object>) Json.Deserialize(data);
			foreach (IFzObserver observer in ObserverList) {
				observer.executeCommand((string)message["command"], (List<object>)message["params"]);
			}
		}
		
		public static void SetPlayerInfo(int playerId, string playerName, int playerScores) {
			// Only stores the values in the callback's statics, where getPlayerInfo reads them.
			// The int id and scores widen to long.
			FunzayAndroidCallback.userId = playerId;
			FunzayAndroidCallback.userName = playerName;
			FunzayAndroidCallback.userScores = playerScores;
		}
		#region Support events
		/// <summary>
		/// Funzay offer banner showen.
		/// </summary>
		public void FzMobileOffersDidShow() {
			foreach (IFzObserver observer in ObserverList) {
				observer.onOfferShow();
			}
		}
		
		/// <summary>
		/// Funzay offer banner hidden.
		/// </summary>
		public void FzMobileOffersDidHide() {
			foreach (IFzObserver observer in ObserverList) {
				observer.onOfferHide();
			}
		}
		
		/// <summary>
		/// Funzay has received rewards.
		/// </summary>
		/// <param name="data">Reward format "amount#currency".</param>
		public void OnUserRewarded(string data) {
			// For example, "50#gold" notifies observers with currency "gold" and amount 50. Text
			// without '#' is ignored, and a non-numeric amount makes Convert.ToInt32 throw
			// FormatException.
			string[] rewarded = data.Split('#');
			if (rewarded.Length > 1) {
				foreach (IFzObserver observer in ObserverList) {
					observer.onUserReward(rewarded[1], System.Convert.ToInt32(rewarded[0]));
				}
			}
		}
		
		/// <summary>
		/// Funzay did show.
		/// </summary>
		public void FzMobileDidShow() {
			foreach (IFzObserver observer in ObserverList) {
				observer.onShow();
			}
		}
		
		/// <summary>
		/// Funzay did hide.
		/// </summary>
		public void FzMobileDidHide() {
			foreach (IFzObserver observer in ObserverList) {
				observer.onHide();
			}
		}
		
		/// <summary>
		/// User data received.
		/// </summary>
		/// <param name="data">JSON encoded user data.</param>
		public void UserDataDidReceive(string data) {
			foreach (IFzObserver observer in ObserverList) {
				observer.userDataDidReceive(data);
			}
		}
		
		/// <summary>
		/// Number of news changed.
		/// </summary>
		/// <param name="data">New number of news.</param>
		public void NumberOfNewsDidChange(string data) {
			foreach (IFzObserver observer in ObserverList) {
				// Convert.ToInt32 turns a null string into 0 and throws on non-numeric text.
				observer.newsCountChange(System.Convert.ToInt32(data));
			}
		}
		
		/// <summary>
		/// UDID value changed.
		/// </summary>
		/// <param name="data">"udid#ursn" contained new udid and ursn.</param>
		public void OnUdidChanged(string data) {
			// For example, "abc#123" raises FzUdidChanged with "abc" and "123". Parts after a
			// second '#' are ignored, and text without '#' raises nothing.
			string[] parts = data.Split('#');
			if (parts.Length > 1) {
				if (_fzUdidChanged != null) {
					_fzUdidChanged(this, new FzUdidEventArgs(parts[0], parts[1]));
				}
			}
		}
		#endregion Support events
		/// <summary>
		/// Sends the key to funzay from char.
		/// </summary>
		/// <param name="c">Char.</param>
		private static void SendKeyToFunzayFromChar(char c) {
			// Characters not in the map are dropped. A down and up pair is sent with the same
			// downTime, and the up event's eventTime is read again, so it is not earlier than the
			// down event's.
			if (androidKeyMap.ContainsKey(c)) {
				long systemTime = new AndroidJavaClass("android.os.SystemClock").CallStatic<long>("uptimeMillis");
				AndroidJavaClass keyEventClass = new AndroidJavaClass("android.view.KeyEvent");
				int androidCode = keyEventClass.GetStatic<int>(androidKeyMap[c]);
				int metaState = 0;
				if (Array.IndexOf(androidModifierArr, c) > -1) {
					metaState = keyEventClass.GetStatic<int>("META_SHIFT_ON");
				}
				// Arguments follow KeyEvent(downTime, eventTime, action, code, repeat, metaState,
				// deviceId, scancode), with repeat, deviceId and scancode all 0.
				AndroidJavaObject keyEvent = new AndroidJavaObject("android.view.KeyEvent", systemTime, systemTime, keyEventClass.GetStatic<int>("ACTION_DOWN"), androidCode, 0, metaState, 0, 0);
				_fzView.Call<bool>("dispatchKeyEvent", keyEvent);
				keyEvent.Dispose();
				keyEvent = new AndroidJavaObject("android.view.KeyEvent", systemTime, new AndroidJavaClass("android.os.SystemClock").CallStatic<long>("uptimeMillis"), keyEventClass.GetStatic<int>("ACTION_UP"), androidCode, 0, metaState, 0, 0);
				_fzView.Call<bool>("dispatchKeyEvent", keyEvent);
				keyEvent.Dispose();
				keyEventClass.Dispose();
			}
		}
	}
}
