/*
 * Keeps one outgoing module message so it can be sent again later: SetResendingTimer schedules
 * Resend on the shared TimerDispatcher, and Resend cancels any pending timer before passing the
 * same module and data to RPCDispatcher.
 */
using System;
using UnityEngine;
using Assets.Arch.Interop.Timers;
using Assets.Entities;

public class QueryToServer
{
    public Message.MessageModule ModuleId;
    public object RawData;
    private TimerListener _retrySendingTimer;

    public QueryToServer(Message.MessageModule moduleId, object rawData)
    {
        this.ModuleId = moduleId;
        this.RawData = rawData;
    }
    public void SetResendingTimer(int timeToWaitBeforeResending)
    {
        // Cancels any earlier timer first, so repeated calls leave only one resend scheduled.
        ClearTimer();
        _retrySendingTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(timeToWaitBeforeResending, new System.Action(Resend));
    }

    public void Resend()
    {
        ClearTimer();
        Debug.Log("Resending message of module: " + ModuleId);
        RPCDispatcher.Instance.SendDataMessage(ModuleId, RawData);
    }

    private void ClearTimer()
    {
        if (_retrySendingTimer != null)
        {
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_retrySendingTimer);
        }
    }
}
