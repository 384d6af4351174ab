// Stand-in for the WebSocket client wrapper plug-in that RPCDispatcher uses (a coroutine-friendly
// wrapper). It hands on to System.Net.WebSockets.ClientWebSocket: a background receive loop puts
// each whole binary message into a queue that Recv empties one message at a time.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Wraps ClientWebSocket for coroutines: Connect yields each frame until the connect task ends,
/// keeps its error on failure, or else sets isConnected and starts a background receive loop that
/// joins frames into whole messages for Recv to dequeue one at a time (null when none). Send blocks
/// under a lock; Fail keeps the first error unless Close came first, and clears isConnected.
/// </summary>
public class WebSocket
{
    private readonly Uri _url;
    private readonly ConcurrentQueue<byte[]> _messages = new ConcurrentQueue<byte[]>();
    private readonly object _sendLock = new object();
    private ClientWebSocket _socket;
    private CancellationTokenSource _cancel;
    private volatile bool _isConnected;
    private volatile string _error;
    private volatile bool _isClosedByClient;

    public WebSocket(Uri url)
    {
        if (url.Scheme != "ws" && url.Scheme != "wss")
        {
            throw new ArgumentException("Unsupported protocol: " + url.Scheme);
        }

        _url = url;
    }

    public bool isConnected
    {
        get { return _isConnected; }
    }

    public string error
    {
        get { return _error; }
    }

    public IEnumerator Connect()
    {
        _socket = new ClientWebSocket();
        _cancel = new CancellationTokenSource();
        Task connecting = _socket.ConnectAsync(_url, _cancel.Token);
        while (!connecting.IsCompleted)
        {
            yield return null;
        }

        if (connecting.IsFaulted || connecting.IsCanceled)
        {
            _error = connecting.Exception != null ? connecting.Exception.GetBaseException().Message : "Connection canceled";
            yield break;
        }

        _isConnected = true;
        ClientWebSocket socket = _socket;
        CancellationToken token = _cancel.Token;
        Task.Run(() => ReceiveLoop(socket, token));
    }

    public void Send(byte[] buffer)
    {
        if (!_isConnected)
        {
            return;
        }

        lock (_sendLock)
        {
            try
            {
                _socket.SendAsync(new ArraySegment<byte>(buffer), WebSocketMessageType.Binary, true, _cancel.Token).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                Fail(e.Message);
            }
        }
    }

    public byte[] Recv()
    {
        byte[] message;
        return _messages.TryDequeue(out message) ? message : null;
    }

    public void Close()
    {
        if (_socket == null)
        {
            return;
        }

        _isClosedByClient = true;
        _isConnected = false;
        ClientWebSocket socket = _socket;
        CancellationTokenSource cancel = _cancel;
        Task.Run(async () =>
        {
            try
            {
                if (socket.State == WebSocketState.Open)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                }
            }
            catch (Exception)
            {
            }

            cancel.Cancel();
        });
    }

    private async Task ReceiveLoop(ClientWebSocket socket, CancellationToken token)
    {
        byte[] buffer = new byte[8192];
        MemoryStream message = new MemoryStream();
        try
        {
            while (socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), token);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    Fail("Connection closed by the server");
                    return;
                }

                message.Write(buffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    _messages.Enqueue(message.ToArray());
                    message = new MemoryStream();
                }
            }
        }
        catch (Exception e)
        {
            Fail(e.Message);
        }
    }

    private void Fail(string reason)
    {
        if (_error == null && !_isClosedByClient)
        {
            _error = reason;
        }

        _isConnected = false;
    }
}
