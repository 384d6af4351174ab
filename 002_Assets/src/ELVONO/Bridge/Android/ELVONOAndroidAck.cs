/*
 * Bridges a one-shot Java result callback to a C# delegate that takes two strings.
 */
using UnityEngine;

namespace ELVONO.Bridge.Android
{
    internal class ELVONOAndroidAck : JavaInterfaceProxy
    {
        readonly System.Action<string, string> m_ack = null;

        internal ELVONOAndroidAck(System.Action<string,string> ack) : base("com.elvono.sdk.engine.unity.ELVONOUnityAck")
        {
            this.m_ack = ack;
        }

        /// <summary>
        /// The Java side calls this by name. It forwards both strings unchanged and does nothing
        /// when no delegate was given.
        /// </summary>
        public void onResult(string str1, string str2)
        {
            if(this.m_ack != null)
                this.m_ack(str1, str2);
        }
    }
}
