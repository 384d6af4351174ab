/*
 * Extension helpers over generated message types. They compare two user ids, format a log header
 * showing a message's server-to-client delay, and pick the store pack id for the current platform.
 */
using System;
namespace Assets.Entities
{
    using Assets.Common;
    using Message;
    using UnityEngine;

    public static class ProtoBufExtentions 
    {
        public static bool IsEqual(this UserId_Proto first, UserId_Proto second)
        {
            // If both ids are null the result is still false, so a missing id never matches.
            if (first == null || second == null)
            {
                return false;
            }

            return (first.Type == second.Type && first.Value == second.Value);
        }

        public static string ToStringProtoMessageHeader(this Message_Proto original)
        {
            // The delta is client now minus server departure time. The header calls
            // CalculateNowTime again, so the printed client time can differ from the one used
            // here.
            int deltaTime = TimeUtils.CalculateNowTime() - original.DepartureTime;
            return "[LOG MESSAGE PROTO] Module: " + original.Module + " Result: " + original.Result + " Time: " + original.Time + " \n"
                + " Departure [Server: " + original.DepartureTime + " | Client: " + TimeUtils.CalculateNowTime() + " | Delta: " + deltaTime + "]";
        }

        public static string GetPlatformDependentId(this PackId_Proto pack)
        {
            // Key is the fallback on any platform other than iOS and Android.
            var dependentPackId = pack.Key;
            switch (Toolbox.Instance.Platform)
            {
                case SystemInternalPlatform.SYSTEM_IOS:
                    dependentPackId = pack.IOS;
                    break;

                case SystemInternalPlatform.SYSTEM_ANDROID:
                    dependentPackId = pack.Android;
                    break;
            }
            return dependentPackId;
        }
    }
}
