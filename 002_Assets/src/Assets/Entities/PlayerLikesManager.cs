using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
	public static class PlayerLikesManager
	{
		public static event Action<List<string>> OnSomeOneLikedMe;
		public static Action<List<string>> OnGetPlayersThatIHaveNotLikedYet;
		public static Action<string> OnTargetPlayerLiked;
		private static event Action<string, int> OnGetTargetPlayerLikesCount;
		
		/// <summary>
		/// Each key is a target player id and each value holds the callbacks waiting for the next
		/// reply about that player.
		/// </summary>
		private static Dictionary<string, List<Action<int>>> _likeTargetPlayerCallbacks = new Dictionary<string, List<Action<int>>>();
		private static Dictionary<string, List<Action<bool>>> _ifILikedTargetPlayerCallbacks = new Dictionary<string, List<Action<bool>>>();
		
		/// <summary>
		/// Example: two calls for "p1" before any reply put both callbacks in one list and send two
		/// messages. The first reply calls both with the new count and removes the entry, so the
		/// second reply finds nothing and does nothing.
		/// </summary>
		public static void LikeTargetPlayer(string targetPlayerId, Action<int> callback)
		{
			List<Action<int>> callbacks = null;
			if (_likeTargetPlayerCallbacks.TryGetValue(targetPlayerId, out callbacks))
				callbacks.Add(callback);
			else
				_likeTargetPlayerCallbacks.Add(targetPlayerId, new List<Action<int>> { callback });
			LikeTargetPlayerServerQuery(targetPlayerId);
		}
		
		public static void RefreshPlayersThatLikedMe()
		{
		}
	
		public static void AskIfILikedTargetPlayer(string targetPlayerId, Action<bool> callback)
		{
			List<Action<bool>> callbacks = null;
			if (_ifILikedTargetPlayerCallbacks.TryGetValue(targetPlayerId, out callbacks))
				callbacks.Add(callback);
			else
				_ifILikedTargetPlayerCallbacks.Add(targetPlayerId, new List<Action<bool>> { callback });
			GetIfILikedTargetPlayerServerQuery(targetPlayerId);
		}
	
		public static void LikeTargetPlayerServerAnswer(string targetPlayerId, int targetPlayerNewLikesCount)
		{
			List<Action<int>> callbacks = null;
			// The entry is removed only after all callbacks have run, so a later request starts a
			// fresh queue.
			if (_likeTargetPlayerCallbacks.TryGetValue(targetPlayerId, out callbacks))
			{
				for (int i = 0; i < callbacks.Count; i++)
				{
					callbacks[i](targetPlayerNewLikesCount);
				}
				_likeTargetPlayerCallbacks.Remove(targetPlayerId);
			}
		}
		
		public static void FetchPlayersThatLikedTargetPlayerServerAnswer(string targetPlayerId, List<string> ids)
		{
			Toolbox toolbox = Toolbox.Instance;
			// Replies about other players are dropped. Clear followed by AddRange keeps the same
			// list instance, so code holding that reference sees the new ids.
			if (targetPlayerId.Equals(toolbox.PlayerObserverData.PlayerData.Id))
			{
				List<string> theList = toolbox.PlayerObserverData.PlayerIdsThatLikedMe;
				theList.Clear();
				theList.AddRange(ids);
			}
		}
		
		/// <summary>
		/// Works the same way as LikeTargetPlayerServerAnswer, but for the yes/no reply.
		/// </summary>
		public static void GetIfILikedTargetPlayerServerAnswer(string targetPlayerId, bool didILikedHim)
		{
			List<Action<bool>> callbacks = null;
			if (_ifILikedTargetPlayerCallbacks.TryGetValue(targetPlayerId, out callbacks))
			{
				for (int i = 0; i < callbacks.Count; i++)
				{
					callbacks[i](didILikedHim);
				}
				_ifILikedTargetPlayerCallbacks.Remove(targetPlayerId);
			}
		}
		
		public static void GetTargetPlayerLikesCountServerAnswer(string targetPlayerId, int likeCounts)
		{
			// With no subscribers the reply is discarded.
			if (OnGetTargetPlayerLikesCount != null)
			{
				OnGetTargetPlayerLikesCount(targetPlayerId, likeCounts);
			}
		}
	
		/// <summary>
		/// Each query builds a new message with only its function code and target id, then sends it
		/// through RPCDispatcher on the LIKE module. The reply comes back through the matching
		/// ServerAnswer method.
		/// </summary>
		static void LikeTargetPlayerServerQuery(string id)
		{
			PlayerLikesDataMessage_Proto message = new PlayerLikesDataMessage_Proto();
	
			message.Function = PlayerLikesDataFunction.LIKE_LIKE_TARGET_PLAYER;
			message.TargetPlayerId = id;
			
			Debug.Log("Start send message LIKE TARGET PLAYER");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIKE, message);
		}
	
		static void GetIfILikedTargetPlayerServerQuery(string targetPlayerId)
		{
			PlayerLikesDataMessage_Proto message = new PlayerLikesDataMessage_Proto();
	
			message.Function = PlayerLikesDataFunction.LIKE_GET_IF_I_LIKED_TARGET_PLAYER;
			message.TargetPlayerId = targetPlayerId;
			
			Debug.Log("Start send message LIKE IF I LIKED TARGET PLAYER");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIKE, message);
		}
	
		static void FetchPlayersThatLikedTargetPlayerServerQuery(string targetPlayerId)
		{
			PlayerLikesDataMessage_Proto message = new PlayerLikesDataMessage_Proto();
	
			message.Function = PlayerLikesDataFunction.LIKE_FETCH;
			message.TargetPlayerId = targetPlayerId;
			
			Debug.Log("Start send message LIKE FETCH");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIKE, message);
		}
		
		static void GetTargetPlayersLikeCountServerQuery(string targetPlayerId)
		{
			PlayerLikesDataMessage_Proto message = new PlayerLikesDataMessage_Proto();
	
			message.Function = PlayerLikesDataFunction.LIKE_GET_TARGET_PLAYERS_LIKE_COUNT;
			message.TargetPlayerId = targetPlayerId;
			
			Debug.Log("Start send message GET TARGET PLAYER LIKES COUNT");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LIKE, message);
		}
	}
}
