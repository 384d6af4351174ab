/*
 * Turns acknowledgement strings that come back through the bridge into typed requests, actions or
 * models, and hands them to caller callbacks on the main thread. Every handler wraps its work in
 * ELVONOMainThreadExecutor.Queue, so both the parsing and the callback run in queued work rather
 * than directly inside the handler call. Inside that work, the payload string and the error string
 * go to ELVONOBridge parsing helpers. The result is cast to the interface the callback expects and
 * passed along with the parsed error. Most operations come in pairs: one overload calls a single
 * supplied callback, and the other takes a one-shot callback from a dictionary keyed by the parsed
 * object's ObjectId.
 */
using ELVONO.Actions;
using ELVONO.Models;
using ELVONO.Requests;
using System;
using System.Collections.Generic;

namespace ELVONO.Bridge
{
    /// <summary>
    /// Holds no fields. Any record of pending callbacks lives in the dictionaries that callers pass
    /// in, and the dictionary overloads change those dictionaries from inside the queued
    /// main-thread work.
    /// </summary>
    static class ELVONOClientAckDispatcher
    {
        #region Handler
        /// <summary>
        /// Reads only the second string; str1 is captured but never used. The callback receives
        /// just the error parsed from str2, so this suits acknowledgements that carry no model.
        /// </summary>
        internal static void HandleErrorAck(
            string str1, string str2, Action<ELVONOError> ack)
        {
            // The parse and the callback both go to the main-thread executor. str1, str2 and ack
            // are captured by the lambda and are only used when that queued work runs.
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                // The error comes back through an out parameter and goes straight to the callback.
                // Nothing here checks whether an error was actually reported.
                ELVONOBridge.ParseErrorResult(str2, out e);
                ack(e);
            });
        }

        /// <summary>
        /// Single-callback form: the payload becomes an action request. The callback gets three
        /// things: the request, the request's embedded action cast to a chat-message action, and
        /// the error.
        /// </summary>
        internal static void HandleTranslateMessageRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                // ParseResult is given the payload, the error string and the concrete
                // action-request implementation type. It yields the model typed as ELVONOObject
                // together with the error.
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                // This is an explicit cast. If the model is not an IFIZZActionRequest, it throws
                // InvalidCastException inside the queued work and ack is never reached.
                var req = (IFIZZActionRequest)model;
                // req.Action is cast to IFIZZChatMessageAction, so the action carried by this
                // acknowledgement must be a chat-message action.
                ack(req, (IFIZZChatMessageAction)req.Action, e);
            });
        }
        /// <summary>
        /// Dictionary form: the callback is found by the parsed request's ObjectId. It is not found
        /// by the embedded action's id, so the key stored beforehand must equal the request's id.
        /// </summary>
        internal static void HandleTranslateMessageRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                // The lookup happens when the queued work runs, not when the handler is called.
                // The dictionary's contents at that later moment decide which callback fires.
                Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    // Removing the entry makes each stored callback one-shot. For example, with
                    // ackDict holding "r1" -> cb, an acknowledgement for "r1" takes cb and leaves
                    // the dictionary empty. A repeated acknowledgement for "r1" then finds no key
                    // and calls nothing.
                    ackDict.Remove(req.ObjectId);
                }
                // An acknowledgement with no matching entry is dropped silently, and so is one
                // whose stored value is null. In both cases the action cast below is never
                // evaluated.
                if (ack != null)
                {
                    ack(req, (IFIZZChatMessageAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Builds a search request from the payload and passes no action. The callback receives
        /// only the request and the error.
        /// </summary>
        internal static void HandleSearchRequestAck(string str1, string str2,
            Action<IFIZZSearchRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOSearchRequestImpl), out model, out e);
                var req = (IFIZZSearchRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Removes the matched search callback before invoking it, so each stored callback fires at
        /// most once.
        /// </summary>
        internal static void HandleSearchRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZSearchRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOSearchRequestImpl), out model, out e);
                var req = (IFIZZSearchRequest)model;
                Action<IFIZZSearchRequest, ELVONOError> ack = null;
                // The key is read from model rather than req. Both refer to the same object,
                // because req is model cast to IFIZZSearchRequest, so the lookup matches the other
                // dictionary handlers.
                if (ackDict.ContainsKey(model.ObjectId))
                {
                    ack = ackDict[model.ObjectId];
                    ackDict.Remove(model.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Parses the payload as the join-room request implementation and passes the request and
        /// error to the single callback.
        /// </summary>
        internal static void HandleJoinRoomRequestAck(string str1, string str2,
            Action<IFIZZJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZJoinRoomRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Looks up the join-room callback under the request's ObjectId and removes it before
        /// calling it. Unmatched or repeated acknowledgements call nothing.
        /// </summary>
        internal static void HandleJoinRoomRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZJoinRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZJoinRoomRequest)model;
                Action<IFIZZJoinRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Builds the pending-join-room update request implementation. The parsed model must
        /// satisfy IFIZZUpdatePendingJoinRoomRequest for the cast to succeed.
        /// </summary>
        internal static void HandlePendingJoinRoomRequestAck(string str1, string str2,
            Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdatePendingJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZUpdatePendingJoinRoomRequest)model;
                ack(req, e);
            });
        }

        /// <summary>
        /// Id-keyed variant for pending join-room updates. The entry is removed when matched, so a
        /// second acknowledgement with the same ObjectId finds nothing.
        /// </summary>
        internal static void HandlePendingJoinRoomRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdatePendingJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZUpdatePendingJoinRoomRequest)model;
                Action<IFIZZUpdatePendingJoinRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }


        /// <summary>
        /// Same steps as the other request handlers, with the update-join-room request
        /// implementation as the parse target.
        /// </summary>
        internal static void HandleUpdateJoinRoomRequestAck(string str1, string str2,
            Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdateJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZUpdateJoinRoomRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Looks up and removes the update-join-room callback by the request's ObjectId. It invokes
        /// the callback only if one was stored under that id.
        /// </summary>
        internal static void HandleUpdateJoinRoomRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZUpdateJoinRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdateJoinRoomRequestImpl), out model, out e);
                var req = (IFIZZUpdateJoinRoomRequest)model;
                Action<IFIZZUpdateJoinRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Parses the payload as the room-creation request implementation and hands it with the
        /// error to the supplied callback.
        /// </summary>
        internal static void HandleChatRoomCreationRequestAck(string str1, string str2,
            Action<IFIZZCreateRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOCreateRoomRequestImpl), out model, out e);
                var req = (IFIZZCreateRoomRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// The room-creation callback is keyed by the creation request's ObjectId. It is taken out
        /// of the dictionary before it is called.
        /// </summary>
        internal static void HandleChatRoomCreationRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZCreateRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOCreateRoomRequestImpl), out model, out e);
                var req = (IFIZZCreateRoomRequest)model;
                Action<IFIZZCreateRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Parses a generic action request, then casts its embedded action to IFIZZCustomAction.
        /// The acknowledgement must carry a custom action, or the cast throws before ack runs.
        /// </summary>
        internal static void HandleCustomActionSendRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZCustomAction)req.Action, e);
            });
        }
        /// <summary>
        /// Looks up by the request's ObjectId and removes the entry. The custom-action cast happens
        /// only if a callback was found.
        /// </summary>
        internal static void HandleCustomActionSendRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZCustomAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZCustomAction)req.Action, e);
                }
            });
        }
        /// <summary>
        /// Runs exactly the same parse and chat-message cast as HandleTranslateMessageRequestAck.
        /// The two pairs differ only in name.
        /// </summary>
        internal static void HandleChatMessageSendRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZChatMessageAction)req.Action, e);
            });
        }
        /// <summary>
        /// Id-keyed chat-message variant: one-shot lookup by request ObjectId, with the action cast
        /// evaluated only when the callback exists.
        /// </summary>
        internal static void HandleChatMessageSendRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZChatMessageAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZChatMessageAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Action request whose embedded action must be an IFIZZStickerAction. The callback
        /// receives the request, that typed action and the error.
        /// </summary>
        internal static void HandleStickerActionSendRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZStickerAction)req.Action, e);
            });
        }
        /// <summary>
        /// Removes the matched sticker-action callback before calling it. An acknowledgement that
        /// matches no entry is ignored.
        /// </summary>
        internal static void HandleStickerActionSendRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZStickerAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZStickerAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Parses an action request and exposes its action as IFIZZKickUserAction. A different
        /// action type makes the cast throw inside the queued work.
        /// </summary>
        internal static void HandleKickUserRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZKickUserAction)req.Action, e);
            });
        }
        /// <summary>
        /// Looks up the kick-user callback by the request's ObjectId, so the id used when storing
        /// must be the request's, not the kicked user's.
        /// </summary>
        internal static void HandleKickUserRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZKickUserAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZKickUserAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Differs from HandleLeaveRoomRequestAck: here the payload is a generic action request
        /// whose action must be an IFIZZLeaveRoomAction, not a dedicated leave-room request.
        /// </summary>
        internal static void HandleLeaveRoomActionRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZLeaveRoomAction)req.Action, e);
            });
        }
        /// <summary>
        /// One-shot, id-keyed form of the leave-room action handler. The cast to
        /// IFIZZLeaveRoomAction is skipped when no callback matches.
        /// </summary>
        internal static void HandleLeaveRoomActionRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZLeaveRoomAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZLeaveRoomAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Action request carrying an IFIZZCancelRoomInviteAction. The request, that action and the
        /// error go to the single callback together.
        /// </summary>
        internal static void HandleCancelRoomInviteRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZCancelRoomInviteAction)req.Action, e);
            });
        }
        /// <summary>
        /// Removes the cancel-invite callback stored under the request's ObjectId and then calls
        /// it. A repeated acknowledgement calls nothing.
        /// </summary>
        internal static void HandleCancelRoomInviteRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZCancelRoomInviteAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZCancelRoomInviteAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Parses an action request whose embedded action must be an IFIZZRoomInviteAction. That
        /// cast is the only step that differs from the other action handlers.
        /// </summary>
        internal static void HandleSendRoomInviteRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZRoomInviteAction)req.Action, e);
            });
        }
        /// <summary>
        /// Id-keyed room-invite variant: the entry is taken out before the callback runs, so the
        /// same id cannot trigger it twice.
        /// </summary>
        internal static void HandleSendRoomInviteRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZRoomInviteAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZRoomInviteAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Exposes the request's action as IFIZZRoomSettingsAction. The acknowledgement must carry
        /// a room-settings action for the cast to succeed.
        /// </summary>
        internal static void HandleUpdateRoomSettingsRequestAck(string str1, string str2,
            Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                ack(req, (IFIZZRoomSettingsAction)req.Action, e);
            });
        }
        /// <summary>
        /// Looks up and removes the room-settings callback by request ObjectId. It calls the
        /// callback only if an entry existed.
        /// </summary>
        internal static void HandleUpdateRoomSettingsRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOActionRequestImpl), out model, out e);
                var req = (IFIZZActionRequest)model;
                Action<IFIZZActionRequest, IFIZZRoomSettingsAction, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, (IFIZZRoomSettingsAction)req.Action, e);
                }
            });
        }

        /// <summary>
        /// Uses the dedicated leave-room request implementation, with no embedded action cast. The
        /// callback receives only the request and the error.
        /// </summary>
        internal static void HandleLeaveRoomRequestAck(string str1, string str2,
            Action<IFIZZLeaveRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOLeaveRoomRequestImpl), out model, out e);
                var req = (IFIZZLeaveRoomRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Takes the leave-room callback out of the dictionary by the request's ObjectId before
        /// invoking it.
        /// </summary>
        internal static void HandleLeaveRoomRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZLeaveRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOLeaveRoomRequestImpl), out model, out e);
                var req = (IFIZZLeaveRoomRequest)model;
                Action<IFIZZLeaveRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Parses the payload as the profile-update request implementation and passes it with the
        /// error to the callback.
        /// </summary>
        internal static void HandleUpdateProfileRequestAck(string str1, string str2,
            Action<IFIZZUpdateProfileRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdateProfileRequestImpl), out model, out e);
                var req = (IFIZZUpdateProfileRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// One-shot profile-update callback keyed by the request's ObjectId. Acknowledgements with
        /// no entry are dropped.
        /// </summary>
        internal static void HandleUpdateProfileRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZUpdateProfileRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOUpdateProfileRequestImpl), out model, out e);
                var req = (IFIZZUpdateProfileRequest)model;
                Action<IFIZZUpdateProfileRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Builds the delete-room request implementation. The parsed model must satisfy
        /// IFIZZDeleteRoomRequest, or the cast throws inside the queued work.
        /// </summary>
        internal static void HandleDeleteRoomRequestAck(string str1, string str2,
            Action<IFIZZDeleteRoomRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONODeleteRoomRequestImpl), out model, out e);
                var req = (IFIZZDeleteRoomRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Removes the delete-room callback stored under the request's ObjectId, then calls it if
        /// it was present.
        /// </summary>
        internal static void HandleDeleteRoomRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZDeleteRoomRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONODeleteRoomRequestImpl), out model, out e);
                var req = (IFIZZDeleteRoomRequest)model;
                Action<IFIZZDeleteRoomRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Parses the payload as the relationship-change request implementation and hands the
        /// request and error to the supplied callback.
        /// </summary>
        internal static void HandleChangeRelationshipRequestAck(string str1, string str2,
            Action<IFIZZChangeRelationshipRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOChangeRelationshipRequestImpl), out model, out e);
                var req = (IFIZZChangeRelationshipRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Relationship-change variant: lookup by request ObjectId, entry removed before the call,
        /// nothing called when the id is unknown.
        /// </summary>
        internal static void HandleChangeRelationshipRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZChangeRelationshipRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOChangeRelationshipRequestImpl), out model, out e);
                var req = (IFIZZChangeRelationshipRequest)model;
                Action<IFIZZChangeRelationshipRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Builds the fetch-user-profiles request implementation. The callback gets the request
        /// object itself, typed as IFIZZFetchUserProfilesRequest, along with the error.
        /// </summary>
        internal static void HandleFetchUserProfilesRequestAck(string str1, string str2,
            Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOFetchUserProfilesRequestImpl), out model, out e);
                var req = (IFIZZFetchUserProfilesRequest)model;
                ack(req, e);
            });
        }
        /// <summary>
        /// Takes the fetch-user-profiles callback out of the dictionary by the request's ObjectId
        /// and calls it once.
        /// </summary>
        internal static void HandleFetchUserProfilesRequestAck(string str1, string str2,
            Dictionary<string, Action<IFIZZFetchUserProfilesRequest, ELVONOError>> ackDict)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Requests.Impl.ELVONOFetchUserProfilesRequestImpl), out model, out e);
                var req = (IFIZZFetchUserProfilesRequest)model;
                Action<IFIZZFetchUserProfilesRequest, ELVONOError> ack = null;
                if (ackDict.ContainsKey(req.ObjectId))
                {
                    ack = ackDict[req.ObjectId];
                    ackDict.Remove(req.ObjectId);
                }
                if (ack != null)
                {
                    ack(req, e);
                }
            });
        }

        /// <summary>
        /// Has no dictionary overload. The payload is parsed against the status implementation from
        /// the Models namespace, not a request type.
        /// </summary>
        internal static void HandleFetchElvonoStatusAck(string str1, string str2, Action<ELVONOStatus, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOObject model;
                ELVONOBridge.ParseResult(str1, str2, typeof(Models.Impl.ELVONOStatusImpl), out model, out e);
                // The parsed model is cast to ELVONOStatus, not to a request interface. A model of
                // another type makes the queued work throw before ack is called.
                ack((ELVONOStatus)model, e);
            });
        }

        /// <summary>
        /// Unlike the request handlers, the payload is turned into a list by
        /// Utils.FIZZJSONParser.CreateStickers rather than by ELVONOBridge.ParseResult.
        /// </summary>
        internal static void HandleFetchStickersAck(string str1, string str2,
            Action<List<IFIZZSticker>, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                // The stickers are built from str1 before the error is parsed from str2. Both are
                // handed over together whether or not an error was reported, so the callback must
                // check e itself.
                List<IFIZZSticker> stickers = Utils.FIZZJSONParser.CreateStickers(str1);
                ELVONOBridge.ParseErrorResult(str2, out e);
                ack(stickers, e);
            });
        }

        /// <summary>
        /// Uses two separate bridge calls instead of ParseResult: ParseErrorResult for str2, then
        /// ParseModelResult for str1 against FIZZSDKConfigImpl.
        /// </summary>
        internal static void HandleCreateOrFindUserAck(string str1, string str2,
            Action<FIZZSDKConfig, ELVONOError> ack)
        {
            ELVONOMainThreadExecutor.Queue(() =>
            {
                ELVONOError e;
                ELVONOBridge.ParseErrorResult(str2, out e);
                object obj;
                // ParseModelResult yields a plain object, so the explicit cast to FIZZSDKConfig is
                // what gives the callback its typed configuration.
                ELVONOBridge.ParseModelResult(str1, typeof(FIZZSDKConfigImpl), out obj);
                ack((FIZZSDKConfig)obj, e);
            });
        }
        #endregion
    }
}
