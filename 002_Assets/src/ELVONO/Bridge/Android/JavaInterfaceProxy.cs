/*
 * Base class for C# objects that implement a named Java interface through AndroidJavaProxy. It
 * gives them equals and toString so that Java code can compare or print the proxy.
 */
using UnityEngine;

namespace ELVONO.Bridge.Android
{
    internal class JavaInterfaceProxy : AndroidJavaProxy
    {
        /// <summary>
        /// A shared one-shot flag. The first equals call records this proxy and asks the Java
        /// object. A call that arrives while it is set compares against the recorded proxy and
        /// clears it.
        /// </summary>
        static JavaInterfaceProxy comparingWho = null;

        internal JavaInterfaceProxy(string javaInterface) : base(javaInterface) {}

        protected bool equals(AndroidJavaObject other) {
            bool equalResult = false;

            if( comparingWho != null )
            {
                equalResult = (comparingWho == this);
                comparingWho = null;
            }
            else
            {
                comparingWho=this;
                try
                {
                    equalResult = other.Call<bool>("equals",this);
                }
                finally
                {
                    comparingWho = null;
                }
            }
            return equalResult;
        }

        /// <summary>
        /// This returns the runtime class name, for example ELVONOAndroidAck.
        /// </summary>
        protected string toString() {
            return GetType().Name;
        }

    }
}
