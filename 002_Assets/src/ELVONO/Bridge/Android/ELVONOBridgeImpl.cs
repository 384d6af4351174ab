/*
 * Wraps one native Java chat engine object and turns each C# call into a JNI call on it by Java
 * method name, passing strings, ints and bools across. The constructor runs only through Instance.
 * It fetches the native object, builds six listener proxies, starts a repeating timer and
 * registers the proxies, in that order. Most features come in pairs: a Create... call returns a
 * request as a JSON string, and a Process... call later sends only that request's ObjectId plus an
 * acknowledgement proxy that routes the native reply to a ELVONOClientAckDispatcher handler. Object
 * ids queued by RemoveElvonoObjectReference live in a list shared under _lock and are released in
 * one batch on each timer tick, run on the main thread. Every bridge call catches and logs its own
 * exceptions, so a failure appears to the caller as a default return value and never as a throw.
 */
using System;
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.Events.Android;
using ELVONO.Utils;
using UnityEngine;

namespace ELVONO.Bridge.Android
{
	/// <summary>
	/// Single Android implementation of the bridge. Every member relies on m_elvonoSDKJavaObject
	/// having been set by the constructor. Failures inside public members are logged by
	/// ELVONOLogger.E and then swallowed, so callers must treat null, empty or false results as a
	/// possible failure.
	/// </summary>
	internal class ELVONOBridgeImpl
	{
		#region Variables
		/// <summary>
		/// Guards _disposibleObjectIdsList, which RemoveElvonoObjectReference can fill from any
		/// thread while DisposeObjectIds drains it on the main thread. It is static, so every
		/// instance shares the same lock.
		/// </summary>
		protected static object _lock = new object ();
		/// <summary>
		/// Set lazily by Instance and cleared by RemoveBridgeInstance. After it is cleared, the
		/// next Instance read builds a new bridge with a new native handle, new listener proxies
		/// and a new timer.
		/// </summary>
		private static ELVONOBridgeImpl s_instance = null;

		#endregion

		#region Fields

		/// <summary>
		/// Native engine object returned by the Java getInstance. All calls name Java methods as
		/// strings, so a mismatched name or argument list shows up only at run time, as an
		/// exception that the calling member logs.
		/// </summary>
		private AndroidJavaObject m_elvonoSDKJavaObject = null;
		/// <summary>
		/// Current Unity activity. It is passed as the Android context to initialize and to the
		/// register and login views.
		/// </summary>
		private AndroidJavaObject m_javaClassContext = null;

		/// <summary>
		/// The listener proxies are created once and kept in fields so that each Remove... call
		/// passes the native side the same object the matching Add... call registered.
		/// </summary>
		private ELVONOAndroidConnectionListners m_connectionListners = null;
		private ELVONOAndroidRoomListener m_roomListener = null;
		private ELVONOAndroidSearchListener m_searchListener = null;
		private ELVONOAndroidProfileListener m_profileListener = null;
		private ELVONOAndroidRoomActionListener m_roomActionListener = null;
		private ELVONOAndroidRelationshipListener m_relationshipListener = null;

		/// <summary>
		/// Ids whose native object references should be released. Duplicates are kept, so an id
		/// queued twice is sent twice on the next flush.
		/// </summary>
		private List<string> _disposibleObjectIdsList = new List<string> ();

		private System.Timers.Timer m_timer = null;
		/// <summary>
		/// Flush period in milliseconds: 60000 ms gives one release batch per minute.
		/// </summary>
		private long timerInterval = 60000;
		#endregion

		#region Constructor
		/// <summary>
		/// InitNativeInstance must run first, because the later listener registration calls into
		/// m_elvonoSDKJavaObject. If it throws, the exception leaves the constructor before Instance
		/// assigns s_instance, so the field stays null and the next Instance read tries again from
		/// scratch.
		/// </summary>
		private ELVONOBridgeImpl ()
		{
			InitNativeInstance ();
			m_connectionListners = new ELVONOAndroidConnectionListners ();
			m_roomListener = new ELVONOAndroidRoomListener ();
			m_searchListener = new ELVONOAndroidSearchListener ();
			m_profileListener = new ELVONOAndroidProfileListener ();
			m_roomActionListener = new ELVONOAndroidRoomActionListener ();
			m_relationshipListener = new ELVONOAndroidRelationshipListener ();

			// The timer starts before the listeners are registered. Its first tick only fires
			// after a full interval, so by then registration has long finished.
			this.StartLocalTimer ();
			this.RegisterNativeCallbacks ();
		}
		#endregion

		#region Properties

		/// <summary>
		/// Creates the bridge on the first read. Each later read returns that same object until
		/// RemoveBridgeInstance clears the field.
		/// </summary>
		public static ELVONOBridgeImpl Instance {
			get {
				if (s_instance == null) {
					s_instance = new ELVONOBridgeImpl ();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Drops the native handle, stops the timer and clears s_instance. The finally block clears
		/// s_instance even if stopping the timer throws. Listeners that were registered with the
		/// native engine are not removed here.
		/// </summary>
		private static void RemoveBridgeInstance ()
		{
			try {
				if (s_instance != null) {
					s_instance.m_elvonoSDKJavaObject = null;
					s_instance.m_timer.Stop ();
					s_instance.m_timer = null;
				}
			} catch (Exception e) {
				ELVONOLogger.E (e);
			} finally {
				s_instance = null;
			}
		}
		#endregion

		#region Native Call Registration

		/// <summary>
		/// Reads the static currentActivity from UnityPlayer, then calls the static getInstance on
		/// the native bridge class. The using block disposes only the class wrapper, and the
		/// returned instance object is kept in the field. A null result throws, which aborts the
		/// constructor.
		/// </summary>
		private void InitNativeInstance ()
		{
			AndroidJavaClass activityClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			m_javaClassContext = activityClass.GetStatic<AndroidJavaObject> ("currentActivity");

			using (AndroidJavaClass elvonoBridge = new AndroidJavaClass ("com.elvono.sdk.engine.unity.bridge.ELVONOUnityBridge")) {
				m_elvonoSDKJavaObject = elvonoBridge.CallStatic<AndroidJavaObject> ("getInstance");
			}

			if (m_elvonoSDKJavaObject == null) {
				throw new Exception ("Failed to instantiate Android ELVONO SDK");
			}
		}
		/// <summary>
		/// Each Add/Remove pair forwards one stored listener proxy to the matching native add or
		/// remove method. None of these methods catch exceptions, so a failure inside the
		/// constructor propagates out of Instance.
		/// </summary>
		private void AddConnectionListener ()
		{
			m_elvonoSDKJavaObject.Call ("addConnectionListener", m_connectionListners);
		}
		private void RemoveConnectionListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeConnectionListener", m_connectionListners);
		}

		private void AddRoomListener ()
		{
			m_elvonoSDKJavaObject.Call ("addRoomListener", m_roomListener);
		}
		private void RemoveRoomListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeRoomListener", m_roomListener);
		}

		private void AddSearchListener ()
		{
			m_elvonoSDKJavaObject.Call ("addSearchListener", m_searchListener);
		}
		private void RemoveSearchListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeSearchListener", m_searchListener);
		}

		private void AddProfileListener ()
		{
			m_elvonoSDKJavaObject.Call ("addProfileListener", m_profileListener);
		}
		private void RemoveProfileListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeProfileListener", m_profileListener);
		}


		private void AddRoomActionListener ()
		{
			m_elvonoSDKJavaObject.Call ("addRoomActionListener", m_roomActionListener);
		}
		private void RemoveRoomActionListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeRoomActionListener", m_roomActionListener);
		}

		private void AddRelationshipListener ()
		{
			m_elvonoSDKJavaObject.Call ("addRelationshipListener", m_relationshipListener);
		}
		private void RemoveRelationshipListener ()
		{
			m_elvonoSDKJavaObject.Call ("removeRelationshipListener", m_relationshipListener);
		}

		/// <summary>
		/// Registers the six listener proxies in a fixed order. The constructor calls it once.
		/// Calling it again passes the same proxy objects to the native add methods a second time.
		/// </summary>
		public void RegisterNativeCallbacks ()
		{
			AddConnectionListener ();

			AddRoomListener ();

			AddSearchListener ();

			AddProfileListener ();

			AddRoomActionListener ();

			AddRelationshipListener ();
		}

		/// <summary>
		/// Mirror of RegisterNativeCallbacks. It removes the same proxy instances in the same order
		/// they were added.
		/// </summary>
		private void UnRegisterNativeCallbacks ()
		{
			RemoveConnectionListener ();
			RemoveRoomListener ();
			RemoveSearchListener ();
			RemoveProfileListener ();
			RemoveRoomActionListener ();
			RemoveRelationshipListener ();
		}
		#endregion

		public void LaunchElvono ()
		{

		}

		/// <summary>
		/// AutoReset set to true makes Elapsed fire every timerInterval ms instead of once. Setting
		/// Enabled starts the countdown. Elapsed handlers run on a thread-pool thread, not on the
		/// Unity main thread.
		/// </summary>
		private void StartLocalTimer ()
		{
			m_timer = new System.Timers.Timer (timerInterval);
			m_timer.Elapsed += OnTimedEvent;
			m_timer.AutoReset = true;
			m_timer.Enabled = true;
		}

		/// <summary>
		/// Runs on the timer's pool thread. The flush itself is queued to ELVONOMainThreadExecutor,
		/// so the JNI calls in DisposeObjectIds run on the main thread rather than on the timer
		/// thread.
		/// </summary>
		private void OnTimedEvent (System.Object source, System.Timers.ElapsedEventArgs e)
		{

			// Writes the tick's SignalTime to the console as hours, minutes, seconds and
			// milliseconds.
			Console.WriteLine ("The Elapsed event was raised at {0:HH:mm:ss.fff}",
				e.SignalTime);
			ELVONOMainThreadExecutor.Queue (() => {

				this.DisposeObjectIds ();
			});
		}

		/// <summary>
		/// Sends removeElvonoObjectReference once per queued entry, then empties the list, all under
		/// _lock so an id added during the flush can neither be cleared unsent nor change the list
		/// mid-loop. Example: a queue of "a","b","a" makes three native calls, two of them for "a".
		/// If a call throws, it is logged and the flush goes on with the next id, so the list is
		/// still emptied and no id goes out again on the next tick.
		/// </summary>
		private void DisposeObjectIds ()
		{
			lock (_lock) {

				try {
					foreach (string objectId in _disposibleObjectIdsList) {
						try {
							m_elvonoSDKJavaObject.Call ("removeElvonoObjectReference", objectId);
						} catch (Exception e) {
							ELVONOLogger.E (e);
						}
					}
					_disposibleObjectIdsList.Clear ();
				} catch (Exception e) {
					ELVONOLogger.E (e);
				}
			}
		}

		/// <summary>
		/// Only queues the id. The native reference is released by the next timer flush, up to one
		/// interval later. The lock lets callers on any thread add safely while a flush is running.
		/// </summary>
		internal void RemoveElvonoObjectReference (string objectId)
		{
			lock (_lock) {

				try {
					_disposibleObjectIdsList.Add (objectId);
				} catch (Exception e) {
					ELVONOLogger.E (e);
				}
			}
		}

		/// <summary>
		/// The config is serialized with ToJson and sent as a string together with the activity
		/// context. If ack is null, the native side receives a null interface and no reply is
		/// routed back.
		/// </summary>
		public void Initialize (FIZZSDKConfigImpl config, Action<ELVONOError> ack)
		{
			try {
				// Ack pattern repeated by every Process and Fetch method: the lambda captures the
				// caller's action, and when the native side calls the proxy with two strings, both
				// are passed unchanged with that action to the dispatcher handler named in the
				// lambda.
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleErrorAck (str1, str2, ack);
						});
				}
				m_elvonoSDKJavaObject.Call ("initialize", m_javaClassContext, config.ToJson ().ToString (), m_ackInterface);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The native int is cast straight to the enum with no range check. If the call throws, the
		/// result stays NotInitialized.
		/// </summary>
		public ELVONOInitializationState GetInitializationState ()
		{
			ELVONOInitializationState initState = ELVONOInitializationState.NotInitialized;
			try {
				initState = (ELVONOInitializationState)m_elvonoSDKJavaObject.Call<int> ("getInitializationState");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return initState;
		}

		public void SetLogLevel (ELVONOLogLevel logLevel)
		{
			try {
				m_elvonoSDKJavaObject.Call ("setLogLevel", (int)logLevel);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Only calls the native disconnect and returns its result. The timer and the registered
		/// listeners stay active. If the call throws, the result is false.
		/// </summary>
		public bool Shutdown ()
		{
			bool isSuccess = false;
			try {
				isSuccess = m_elvonoSDKJavaObject.Call<bool> ("disconnect");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return isSuccess;
		}

		/// <summary>
		/// Returns false both when the native side reports no connection and when the call throws.
		/// The two cases cannot be told apart.
		/// </summary>
		public bool IsConnected ()
		{
			bool isConnected = false;
			try {
				isConnected = m_elvonoSDKJavaObject.Call<bool> ("isConnected");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return isConnected;
		}

		/// <summary>
		/// Returns the native JSON string, or null when the call throws. Most string getters below
		/// follow this same null-on-failure rule.
		/// </summary>
		public string GetRooms ()
		{
			string roomsJson = null;
			try {
				roomsJson = m_elvonoSDKJavaObject.Call<string> ("getRooms");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return roomsJson;
		}

		/// <summary>
		/// Unlike most getters, this one starts from string.Empty, so a failed call returns an
		/// empty id instead of null.
		/// </summary>
		public string GetUserId ()
		{
			string userId = string.Empty;
			try {
				userId = m_elvonoSDKJavaObject.Call<string> ("getUserId");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return userId;
		}

		/// <summary>
		/// Returns an empty string, not null, when the call throws. GetUserNick below behaves the
		/// same way.
		/// </summary>
		public string GetUserMood ()
		{
			var resp = "";
			try {
				resp = m_elvonoSDKJavaObject.Call<string> ("getUserMood");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		public string GetUserNick ()
		{
			var resp = "";
			try {
				resp = m_elvonoSDKJavaObject.Call<string> ("getUserNick");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		/// <summary>
		/// The anonymous and privileged user checks both return false on failure as well as on a
		/// real false answer.
		/// </summary>
		public bool IsAnonymousUser ()
		{
			var resp = false;
			try {
				resp = m_elvonoSDKJavaObject.Call<bool> ("isAnonymousUser");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		public bool IsPrivilegedUser ()
		{
			var resp = false;
			try {
				resp = m_elvonoSDKJavaObject.Call<bool> ("isPrivilegedUser");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}


		public string GetAppMeta ()
		{
			string jsonAppMeta = null;
			try {
				jsonAppMeta = m_elvonoSDKJavaObject.Call<string> ("getAppMeta");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return jsonAppMeta;
		}

		/// <summary>
		/// The native flag is returned directly. A thrown call reads as translation being off.
		/// </summary>
		public bool IsAutoTranslationEnabled ()
		{
			var resp = false;
			try {
				resp = m_elvonoSDKJavaObject.Call<bool> ("isAutoTranslationEnabled");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		/// <summary>
		/// The flag is sent as a Java boolean. The outcome arrives only through the ack, routed to
		/// HandleErrorAck just as in Initialize.
		/// </summary>
		public void SetAutoTranslation (bool autoTranslate, Action<ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleErrorAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("setAutoTranslation", autoTranslate, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The native side receives only the action's ObjectId, so the action object must still
		/// exist natively under that id. Nothing else about the action is sent.
		/// </summary>
		public bool IsTranslatableChatMessageAction (IFIZZChatMessageAction action)
		{
			var isTranslatable = false;
			try {
				isTranslatable = m_elvonoSDKJavaObject.Call<bool> ("isChatMessageTranslatable", action.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return isTranslatable;
		}

		/// <summary>
		/// Returns the translate request as JSON built from the action's ObjectId. The result is
		/// null if the call throws.
		/// </summary>
		public string CreateTranslateMessageRequest (IFIZZChatMessageAction action)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createTranslateMessageRequest", action.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// Like every Process method, this sends only request.ObjectId, so it depends on the native
		/// engine still holding the request produced by the matching Create call.
		/// </summary>
		public void ProcessTranslateMessageRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleTranslateMessageRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processTranslateMessageRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Returns the current chat language as JSON, or null on failure.
		/// </summary>
		public string GetChatLanguage ()
		{
			string chatLanguageJson = null;
			try {
				chatLanguageJson = m_elvonoSDKJavaObject.Call<string> ("getChatLanguage");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return chatLanguageJson;
		}

		/// <summary>
		/// Returns the supported chat languages as a JSON string, or null if the call throws.
		/// </summary>
		public string GetSupportedChatLanguages ()
		{
			string supporetdChatLanguagesJson = null;
			try {
				supporetdChatLanguagesJson = m_elvonoSDKJavaObject.Call<string> ("getSupportedChatLanguages");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return supporetdChatLanguagesJson;
		}

		/// <summary>
		/// chatType is forwarded as a raw int with no check of its range here. A failure is only
		/// logged.
		/// </summary>
		public void UpdateChatLanguage (int chatType)
		{
			try {
				m_elvonoSDKJavaObject.Call ("updateChatLanguage", chatType);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The name is Base64 encoded before the call, and the native reply comes back Base64
		/// encoded and is decoded before it is returned. Both steps sit inside the try, so a decode
		/// failure also yields null.
		/// </summary>
		public string CreateSearchRequest (string name, ELVONOSearchType type)
		{
			string requestJson = null;
			try {
				var encodedBase64 = ELVONOBridge.encodeToBase64 (name);
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createSearchRequest", encodedBase64, (int)type);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		// Only for BatchSearch
		public string CreateSearchRequest (string name, ELVONOSearchType type, int pageSize)
		{
			// Same Base64 round trip as the two-argument overload. The native overload is picked
			// by the added pageSize argument.
			string requestJson = null;
			try {
				var encodedBase64 = ELVONOBridge.encodeToBase64 (name);
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createSearchRequest", encodedBase64, (int)type, pageSize);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// The reply goes to HandleSearchRequestAck along with the caller's action. Only the
		/// request's ObjectId crosses to native.
		/// </summary>
		public void ProcessSearchRequest (IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleSearchRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processSearchRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		// Only for BatchSearch
		public void SearchNextPage (IFIZZSearchRequest request, Action<IFIZZSearchRequest, ELVONOError> ack)
		{
			// Reuses the ObjectId of an existing search request and routes the reply through the
			// same HandleSearchRequestAck as ProcessSearchRequest.
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleSearchRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("searchNextPage", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Accept and reject both send only the pending request info's ObjectId. A null argument
		/// throws inside the try and returns null.
		/// </summary>
		public string CreateAcceptPendingJoinRoomRequest (ELVONOPendingJoinRoomRequestInfo request)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createAcceptPendingJoinRoomRequest", request.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateRejectPendingJoinRoomRequest (ELVONOPendingJoinRoomRequestInfo request)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createRejectPendingJoinRoomRequest", request.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// Handles requests from both the accept and the reject creators above. Its reply goes
		/// through HandlePendingJoinRoomRequestAck.
		/// </summary>
		public void ProcessPendingJoinRoomRequest (IFIZZUpdatePendingJoinRoomRequest request, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandlePendingJoinRoomRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processPendingJoinRoomRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Two native overloads: this one sends a room id, while the one without arguments below
		/// calls the same native name with nothing.
		/// </summary>
		public string GetPendingJoinRoomRequestInfoList (string roomId)
		{
			string listInfo = null;
			try {
				listInfo = m_elvonoSDKJavaObject.Call<string> ("getPendingJoinRoomRequestInfoList", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return listInfo;
		}

		public string GetPendingJoinRoomRequestInfoList ()
		{
			string listInfo = null;
			try {
				listInfo = m_elvonoSDKJavaObject.Call<string> ("getPendingJoinRoomRequestInfoList");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return listInfo;
		}

		/// <summary>
		/// Reject, cancel and accept join-invite creators each send only the room id. Their
		/// requests are all processed by ProcessUpdateJoinRoomRequest.
		/// </summary>
		public string CreateRejectJoinRoomInviteRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createRejectJoinRoomInviteRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateCancelJoinRoomRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createCancelJoinRoomRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateAcceptJoinRoomInviteRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createAcceptJoinRoomInviteRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessUpdateJoinRoomRequest (IFIZZUpdateJoinRoomRequest request, Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleUpdateJoinRoomRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processUpdateJoinRoomRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The avatar id falls back to an empty string when avatar is null or has no ObjectId.
		/// Member ids are packed into a JSON array string, for example ["u1","u2"] for two members.
		/// A null memberlist throws in the foreach and makes the method return null. The room name
		/// goes out Base64 encoded and the reply is decoded. The password, settings int and
		/// userLimit are sent as is.
		/// </summary>
		public string CreateChatRoomCreationRequest (string roomName, ELVONORoomPrivacySetting settings, List<string> memberlist, string password, ELVONOAvatarInfo avatar, int userLimit)
		{
			string requestJson = null;
			try {
				var avatarId = string.Empty;
				if (avatar != null && !string.IsNullOrEmpty (avatar.ObjectId)) {
					avatarId = avatar.ObjectId;
				}
                
                JSONArray jsonArr = new JSONArray ();
				foreach (string memberId in memberlist) {
					jsonArr.Add (new JSONData (memberId));
				}

				var encodedBase64 = ELVONOBridge.encodeToBase64 (roomName);
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createChatRoomCreationRequest", encodedBase64, (int)settings, jsonArr.ToString (), password, avatarId, userLimit);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// The partner's user id is sent as a plain string, with no Base64 step.
		/// </summary>
		public string CreatePrivateChatRoomCreationRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createPrivateChatRoomCreationRequest", userId);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessChatRoomCreationRequest (IFIZZCreateRoomRequest request, Action<IFIZZCreateRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleChatRoomCreationRequestAck (str1, str2, ack);
						});
				}

				// The native method here is named processCreateChatRoomCreationRequest, which
				// differs from the C# method name.
				m_elvonoSDKJavaObject.Call ("processCreateChatRoomCreationRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Looks up the private room with userId and returns its JSON, or null on failure.
		/// </summary>
		public string GetPrivateChatRoom (string userId)
		{
			string privateChatRoomJson = null;
			try {
				privateChatRoomJson = m_elvonoSDKJavaObject.Call<string> ("getPrivateChatRoom", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return privateChatRoomJson;
		}

		/// <summary>
		/// Only room.ObjectId is sent. A null room throws inside the try and returns null.
		/// </summary>
		public string GetPrivateChatRoomPartnerUserId (ELVONORoom room)
		{
			string partnerUserId = null;
			try {
				partnerUserId = m_elvonoSDKJavaObject.Call<string> ("getPrivateChatRoomPartnerUserId", room.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return partnerUserId;
		}

		public string GetRoom (string roomId)
		{
			string roomJson = null;
			try {
				roomJson = m_elvonoSDKJavaObject.Call<string> ("getRoom", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return roomJson;
		}

		/// <summary>
		/// This overload passes the room type as an int. The parameterless GetRooms above calls the
		/// same native name with no arguments.
		/// </summary>
		public string GetRooms (ELVONORoomType type)
		{
			string roomsJson = null;
			try {
				roomsJson = m_elvonoSDKJavaObject.Call<string> ("getRooms", (int)type);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return roomsJson;
		}

		/// <summary>
		/// roomFilters is serialized with ToString into a JSON string. A null array throws and
		/// returns null.
		/// </summary>
		public string GetRoomIds (ELVONORoomType type, JSONArray roomFilters)
		{
			string roomsIdsJson = null;
			try {
				roomsIdsJson = m_elvonoSDKJavaObject.Call<string> ("getRoomIds", (int)type, roomFilters.ToString ());
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return roomsIdsJson;
		}

		/// <summary>
		/// The native method name is getActionList, which is singular, unlike this method.
		/// </summary>
		public string GetActionsList (string roomId)
		{
			string actionsJson = null;
			try {
				actionsJson = m_elvonoSDKJavaObject.Call<string> ("getActionList", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return actionsJson;
		}

		public string GetMemberList (string roomId)
		{
			string memberJson = null;
			try {
				memberJson = m_elvonoSDKJavaObject.Call<string> ("getMemberList", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return memberJson;
		}

		public string GetLatestAction (string roomId)
		{
			string latestActionJson = null;
			try {
				latestActionJson = m_elvonoSDKJavaObject.Call<string> ("getLatestAction", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return latestActionJson;
		}

		/// <summary>
		/// False is returned both for no unread actions and for a call that throws.
		/// </summary>
		public bool IsUnreadActionsExist (string roomId)
		{
			bool isActionExist = false;
			try {
				isActionExist = m_elvonoSDKJavaObject.Call<bool> ("isUnreadActionsExist", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return isActionExist;
		}

		/// <summary>
		/// The action ids are sent as one JSON array string, for example ["a1","a2"]. A failure is
		/// only logged, and the caller gets no signal.
		/// </summary>
		public void MarkActionsAsRead (string roomId, List<string> actionIds)
		{
			try {
				JSONArray jsonArr = new JSONArray ();
				foreach (string actionId in actionIds) {
					jsonArr.Add (new JSONData (actionId));
				}
				m_elvonoSDKJavaObject.Call ("markActionsAsRead", roomId, jsonArr.ToString ());
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Sends the room id to the native purge. Any exception is logged, not rethrown.
		/// </summary>
		public void Purge (string roomId)
		{
			try {
				m_elvonoSDKJavaObject.Call ("purge", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Custom action text makes the same Base64 round trip as chat messages, in both
		/// directions.
		/// </summary>
		public string CreateCustomActionSendRequest (string msg, string roomId)
		{
			string requestJson = null;
			try {
				var encodedBase64 = ELVONOBridge.encodeToBase64 (msg);
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createCustomActionSendRequest", encodedBase64, roomId);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// The reply goes to HandleCustomActionSendRequestAck. The catch only logs the exception.
		/// </summary>
		public void ProcessCustomActionSendRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleCustomActionSendRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processCustomActionSendRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);

			}
		}

		public string CreateChatMessageSendRequest (string msg, string roomId)
		{
			string requestJson = null;
			try {
                // to encode to Base64 to handle emoji characters.
				var encodedBase64 = ELVONOBridge.encodeToBase64 (msg);
				// The reply is Base64 as well and is decoded back to JSON before it is returned.
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createChatMessageSendRequest", encodedBase64, roomId);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessChatMessageSendRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleChatMessageSendRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processChatMessageSendRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Sticker and room ids are plain strings with no Base64 step. The native name is
		/// createStickerSendRequest, without the word Action.
		/// </summary>
		public string CreateStickerActionSendRequest (string stickerId, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createStickerSendRequest", stickerId, roomId);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessStickerActionSendRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleStickerActionSendRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processStickerSendRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Kick, leave, cancel-invite and send-invite creators pass only ids and return the native
		/// JSON, or null on failure.
		/// </summary>
		public string CreateKickUserRequest (string userId, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createKickUserRequest", userId, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessKickUserRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleKickUserRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processKickUserRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public string CreateLeaveRoomActionRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createLeaveRoomActionRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessLeaveRoomActionRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleLeaveRoomActionRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processLeaveRoomActionRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public string CreateCancelRoomInviteRequest (string userId, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createCancelRoomInviteRequest", userId, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessCancelRoomInviteRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleCancelRoomInviteRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processCancelRoomInviteRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public string CreateSendRoomInviteRequest (string userId, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createSendRoomInviteRequest", userId, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessSendRoomInviteRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleSendRoomInviteRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processSendRoomInviteRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The privacy setting enum is sent as its int value.
		/// </summary>
		public string CreateUpdateRoomPrivacySettingsRequest (ELVONORoomPrivacySetting roomSettings, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateRoomPrivacySettingsRequest", (int)roomSettings, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}


		/// <summary>
		/// Only the outgoing room name is Base64 encoded here. The returned string is passed back
		/// without decoding, unlike the other name-bearing creators.
		/// </summary>
		public string CreateUpdateRoomNameRequest (string roomName, string roomId)
		{
			string requestJson = null;
			try {
				var encodedBase64 = ELVONOBridge.encodeToBase64 (roomName);
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateRoomNameRequest", encodedBase64, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// Only the avatar's ObjectId is sent. A null avatar throws inside the try and returns
		/// null.
		/// </summary>
		public string CreateUpdateRoomAvatarRequest (ELVONOAvatarInfo avatar, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateRoomAvatarRequest", avatar.ObjectId, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateUpdateRoomUserLimitRequest (int userLimit, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateRoomUserLimitRequest", userLimit, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// The password is sent as a plain string, together with the privacy setting as an int.
		/// </summary>
		public string CreateUpdateRoomPasswordRequest (string password, ELVONORoomPrivacySetting roomSettings, string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateRoomPasswordRequest", password, (int)roomSettings, roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}


		/// <summary>
		/// One processor serves every room setting creator above: privacy, name, avatar, user limit
		/// and password. All replies go through HandleUpdateRoomSettingsRequestAck.
		/// </summary>
		public void ProcessUpdateRoomSettingsRequest (IFIZZActionRequest request, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleUpdateRoomSettingsRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processUpdateRoomSettingsRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The native overload is chosen by argument count. This one sends the room id alone, and
		/// the one below adds the password.
		/// </summary>
		public string CreateJoinRoomRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createJoinRoomRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateJoinRoomRequest (string roomId, string password)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createJoinRoomRequest", roomId, password);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// The transient join request is created from the room id alone. It is processed by
		/// ProcessJoinRoomRequest like the other join requests.
		/// </summary>
		public string CreateJoinTransientRoomRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createJoinTransientRoomRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessJoinRoomRequest (IFIZZJoinRoomRequest request, Action<IFIZZJoinRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleJoinRoomRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processJoinRoomRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public string CreateLeaveRoomRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createLeaveRoomRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessLeaveRoomRequest (IFIZZLeaveRoomRequest request, Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleLeaveRoomRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processLeaveRoomRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Returns the avatar list as JSON. The ObjectIds of its entries are what the avatar
		/// request creators expect.
		/// </summary>
		public string GetAvatarsList ()
		{
			string avatarsJson = null;
			try {
				avatarsJson = m_elvonoSDKJavaObject.Call<string> ("getAvatarsList");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return avatarsJson;
		}

		/// <summary>
		/// The nick is Base64 encoded for the call, and the reply is decoded. Mood below does the
		/// same.
		/// </summary>
		public string CreateUpdateProfileNickRequest (string nick)
		{
			string requestJson = null;
			try {
				var encodedBase64 = ELVONOBridge.encodeToBase64 (nick);
				var requestBase64 = m_elvonoSDKJavaObject.Call<string> ("createUpdateProfileNickRequest", encodedBase64);
				requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateUpdateProfileMoodRequest (string mood)
		{
			string requestJson = null;
			try {
                var encodedBase64 = ELVONOBridge.encodeToBase64 (mood);
                var requestBase64 = m_elvonoSDKJavaObject.Call<string>("createUpdateProfileMoodRequest", encodedBase64);
                requestJson = ELVONOBridge.decodeFromBase64 (requestBase64);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// Only the avatar's ObjectId is sent, with no Base64 step.
		/// </summary>
		public string CreateUpdateProfileAvatarRequest (ELVONOAvatarInfo avatarInfo)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUpdateProfileAvatarRequest", avatarInfo.ObjectId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		/// <summary>
		/// Nick, mood and avatar updates all end up here and are answered through
		/// HandleUpdateProfileRequestAck.
		/// </summary>
		public void ProcessUpdateProfileRequest (IFIZZUpdateProfileRequest request, Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleUpdateProfileRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processUpdateProfileRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Creates a delete request from the room id. It is processed by ProcessDeleteRoomRequest.
		/// </summary>
		public string CreateDeleteRoomRequest (string roomId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createDeleteRoomRequest", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessDeleteRoomRequest (IFIZZDeleteRoomRequest request, Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleDeleteRoomRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processDeleteRoomRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Each relationship creator from here to unblock sends only the user id to its same-named
		/// native method. All their requests are processed by ProcessChangeRelationshipRequest.
		/// </summary>
		public string CreateSendFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createSendFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateAcceptFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createAcceptFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateRejectFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createRejectFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateCancelFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createCancelFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateUnFriendUserRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUnFriendUserRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateAddFavouriteFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createAddFavouriteFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateRemoveFavouriteFriendRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createRemoveFavouriteFriendRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateFollowUserRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createFollowUserRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateUnFollowUserRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUnFollowUserRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateBlockUserRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createBlockUserRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public string CreateUnBlockUserRequest (string userId)
		{
			string requestJson = null;
			try {
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createUnBlockUserRequest", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessChangeRelationshipRequest (IFIZZChangeRelationshipRequest request, Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleChangeRelationshipRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processChangeRelationshipRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The list type is sent as its enum int. The result is JSON, or null on failure.
		/// </summary>
		public string GetRelationshipList (ELVONORelationshipListType type)
		{
			string relationListJson = null;
			try {
				relationListJson = m_elvonoSDKJavaObject.Call<string> ("getRelationshipList", (int)type);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return relationListJson;
		}

		/// <summary>
		/// Returns false both when the user is not in the list and when the call throws.
		/// </summary>
		public bool IsUserInRelationshipList (string userId, ELVONORelationshipListType type)
		{
			var resp = false;
			try {
				resp = m_elvonoSDKJavaObject.Call<bool> ("isUserInRelationshipList", userId, (int)type);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		/// <summary>
		/// Two separate native getters: getMyProfile here and getMyElvonoProfile below. Each returns
		/// its own JSON, or null on failure.
		/// </summary>
		public string GetMyProfile ()
		{
			string myProfileJson = null;
			try {
				myProfileJson = m_elvonoSDKJavaObject.Call<string> ("getMyProfile");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return myProfileJson;
		}

		public string GetMyElvonoProfile ()
		{
			string myElvonoProfileJson = null;
			try {
				myElvonoProfileJson = m_elvonoSDKJavaObject.Call<string> ("getMyElvonoProfile");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return myElvonoProfileJson;
		}

		/// <summary>
		/// The native method name is getProfile. Only the user id is sent.
		/// </summary>
		public string GetProfileById (string userId)
		{
			string otherProfileJson = null;
			try {
				otherProfileJson = m_elvonoSDKJavaObject.Call<string> ("getProfile", userId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return otherProfileJson;
		}

		/// <summary>
		/// Returns the native bool directly. A thrown call also reads as false.
		/// </summary>
		public bool FetchRoomHistory (string roomId)
		{
			var resp = false;
			try {
				resp = m_elvonoSDKJavaObject.Call<bool> ("fetchRoomHistory", roomId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		/// <summary>
		/// The user ids are packed into a JSON array string, for example ["u1","u2","u3"] for three
		/// users. A null list throws and returns null.
		/// </summary>
		public string CreateFetchUserProfilesRequest (List<string> arrUserId)
		{
			string requestJson = null;
			try {
				JSONArray jsonArr = new JSONArray ();
				foreach (string userId in arrUserId) {
					jsonArr.Add (new JSONData (userId));
				}
				requestJson = m_elvonoSDKJavaObject.Call<string> ("createFetchUserProfilesRequest", jsonArr.ToString ());
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return requestJson;
		}

		public void ProcessFetchUserProfilesRequest (IFIZZFetchUserProfilesRequest request, Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleFetchUserProfilesRequestAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("processFetchUserProfilesRequest", request.ObjectId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// The register and login views both take the activity context and the app callback URL as
		/// a plain string.
		/// </summary>
		public void ShowRegisterView (string appCallbackUrl)
		{
			try {
				m_elvonoSDKJavaObject.Call ("showRegisterView", m_javaClassContext, appCallbackUrl);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public void ShowLoginView (string appCallbackUrl)
		{
			try {
				m_elvonoSDKJavaObject.Call ("showLoginView", m_javaClassContext, appCallbackUrl);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// There is no request object here. Only the ack proxy is passed, and the status arrives
		/// through HandleFetchElvonoStatusAck.
		/// </summary>
		public void FetchElvonoStatus (Action<ELVONOStatus, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleFetchElvonoStatusAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("fetchElvonoStatus", m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Sends the sticker id and returns the sticker JSON, or null on failure.
		/// </summary>
		public string GetSticker (string stickerId)
		{
			string resp = null;
			try {
				resp = m_elvonoSDKJavaObject.Call<string> ("getSticker", stickerId);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return resp;
		}

		public string GetStickerPacks ()
		{
			string packsJson = null;
			try {
				packsJson = m_elvonoSDKJavaObject.Call<string> ("getStickerPacks");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return packsJson;
		}

		/// <summary>
		/// The stickers for packId arrive asynchronously through HandleFetchStickersAck. There is
		/// no return value.
		/// </summary>
		public void FetchStickers (string packId, Action<List<IFIZZSticker>, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleFetchStickersAck (str1, str2, ack);
						});
				}

				m_elvonoSDKJavaObject.Call ("fetchStickers", packId, m_ackInterface);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		/// <summary>
		/// Topic titles and per-topic items are returned as the native strings. The topic title is
		/// sent unencoded.
		/// </summary>
		public string GetTopicTitles ()
		{
			string titles = null;
			try {
				titles = m_elvonoSDKJavaObject.Call<string> ("getTopicTitles");
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return titles;
		}

		public string GetItemsForTopic (string topicTitle)
		{
			string items = null;
			try {
				items = m_elvonoSDKJavaObject.Call<string> ("getItemsForTopic", topicTitle);
			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
			return items;
		}

		/// <summary>
		/// Only gameUserId is Base64 encoded. clientSecret and appId are sent as plain strings, and
		/// the environment as its int value. The resulting config reaches the caller through
		/// HandleCreateOrFindUserAck.
		/// </summary>
		public void CreateOrFindUser (string clientSecret, string appId, string gameUserId, FIZZSDKEnvironment sdkConnectEnvironment, Action<FIZZSDKConfig, ELVONOError> ack)
		{
			try {
				ELVONOAndroidAck m_ackInterface = null;
				if (ack != null) {
					m_ackInterface = new ELVONOAndroidAck (
						(str1, str2) => {
							ELVONOClientAckDispatcher.HandleCreateOrFindUserAck (str1, str2, ack);
						});
				}
				var encodedBase64 = ELVONOBridge.encodeToBase64 (gameUserId);
				m_elvonoSDKJavaObject.Call ("createOrFindUser", clientSecret, appId, encodedBase64, (int)sdkConnectEnvironment, m_ackInterface);

			} catch (Exception e) {
				ELVONOLogger.E (e);
			}
		}

		public void ClearDB ()
		{
		}

		/// <summary>
		/// Logs message in pieces of at most 800 characters, each prefixed with TAG. Example: a
		/// 2000-character message logs offsets 0 to 799 and 800 to 1599, then the chunk size
		/// shrinks to 400 for the last piece. An empty message logs nothing, and a null message
		/// throws when Length is read.
		/// </summary>
		public static void LogInChunks (string TAG, string message)
		{
			int chunkSize = 800;
			int stringLength = message.Length;

			for (int offset = 0; offset < stringLength;) {
				// Shrinks the final chunk to what is left, so Substring never reads past the end
				// of the string.
				if (offset + chunkSize > stringLength)
					chunkSize = stringLength - offset;
				Debug.Log (TAG + message.Substring (offset, chunkSize));
				offset += chunkSize;
			}

		}

	}
}
