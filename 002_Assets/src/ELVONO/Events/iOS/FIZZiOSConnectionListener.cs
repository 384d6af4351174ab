/*
 * Hooks the native plugin's connection and service status notifications up to
 * ELVONOClientEventDispatcher. RegisterCallbacks hands five static methods to native registration
 * functions. When the plugin later calls them, each forwards its JSON string, or nothing, to the
 * dispatcher, which queues the real work. No notification reaches managed code until
 * RegisterCallbacks has run.
 */
using System.Runtime.InteropServices;
using AOT;
using ELVONO.Bridge;

namespace ELVONO.Events.iOS
{
  public class FIZZiOSConnectionListener 
  {
    private delegate void ElvonoConnectedDelegate();
    private delegate void ElvonoDisconnectedDelegate();
    /// <summary>
    /// The string parameter receives the status JSON marshalled from the native side. It is passed
    /// on untouched for the dispatcher to parse.
    /// </summary>
    private delegate void ServerActiveDelegate(string serverStatusJson);
    private delegate void ServerSuspensionImminentDelegate(string serverStatusJson);
    private delegate void ServerSuspendedDelegate(string serverStatusJson);
    
    /// <summary>
    /// __Internal binds to functions linked into the app binary itself, as iOS builds do for static
    /// plugins.
    /// </summary>
    [DllImport("__Internal", EntryPoint="_RegisterElvonoConnectedCallback")]
    private static extern void _RegisterElvonoConnectedCallback(ElvonoConnectedDelegate callback);
    [DllImport("__Internal", EntryPoint="_RegisterElvonoDisconnectedCallback")]
    private static extern void _RegisterElvonoDisconnectedCallback(ElvonoDisconnectedDelegate callback);
    [DllImport("__Internal", EntryPoint="_RegisterServiceActiveCallback")]
    private static extern void _RegisterServiceActiveCallback(ServerActiveDelegate callback);
    [DllImport("__Internal", EntryPoint="_RegisterServiceSuspensionImminentCallback")]
    private static extern void _RegisterServiceSuspensionImminentCallback(ServerSuspensionImminentDelegate callback);
    [DllImport("__Internal", EntryPoint="_RegisterServiceSuspendedCallback")]
    private static extern void _RegisterServiceSuspendedCallback(ServerSuspendedDelegate callback);
    
    public FIZZiOSConnectionListener()
    {
    }
    
    public void RegisterCallbacks()
    {
      _RegisterElvonoConnectedCallback(ElvonoConnected);
      _RegisterElvonoDisconnectedCallback(ElvonoDisconnected);
      _RegisterServiceActiveCallback(ServiceActive);
      _RegisterServiceSuspensionImminentCallback(ServiceSuspensionImminent);
      _RegisterServiceSuspendedCallback(ServiceSuspended);
    }
      
    /// <summary>
    /// MonoPInvokeCallback lets the AOT build produce entry points that native code can call. Under
    /// AOT such callbacks must be static, so none of these methods touch instance state.
    /// </summary>
    [MonoPInvokeCallback(typeof(ElvonoConnectedDelegate))]
    protected static void ElvonoConnected()
    {
      ELVONOClientEventDispatcher.OnElvonoConnected();
    }

    [MonoPInvokeCallback(typeof(ElvonoDisconnectedDelegate))]
    protected static void ElvonoDisconnected()
    {
      ELVONOClientEventDispatcher.OnElvonoDisconnected();
    }
    
    [MonoPInvokeCallback(typeof(ServerActiveDelegate))]
    protected static void ServiceActive(string json)
    {
        ELVONOClientEventDispatcher.OnServiceActive(json);
    }
    
    [MonoPInvokeCallback(typeof(ServerSuspensionImminentDelegate))]
    protected static void ServiceSuspensionImminent(string json)
    {
      ELVONOClientEventDispatcher.OnServiceSuspensionImminent(json);
    }
    
    [MonoPInvokeCallback(typeof(ServerSuspendedDelegate))]
    protected static void ServiceSuspended(string json)
    {
      ELVONOClientEventDispatcher.OnServiceSuspended(json);
    }
  }
}
