// Replacement of the socket.io component, over SocketIOClient: connects to url, and hands the events it receives
// to their handlers on the main thread, in Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace SocketIO
{
    public class SocketIOEvent
    {
        public string name;
        public JSONObject data;
        public SocketIOEvent(string name, JSONObject data) { this.name = name; this.data = data; }
    }

    public class SocketIOComponent : MonoBehaviour
    {
        public string url;
        SocketIOClient.SocketIO socket;
        readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
        readonly ConcurrentQueue<SocketIOEvent> received = new ConcurrentQueue<SocketIOEvent>();
        Task sending = Task.CompletedTask;
        int answers;

        /// <summary>"open" is raised on connection; any other name is a server event.</summary>
        public void On(string ev, Action<SocketIOEvent> callback)
        {
            if (!handlers.ContainsKey(ev))
            {
                handlers[ev] = new List<Action<SocketIOEvent>>();
                if (socket != null && ev != "open") Listen(ev);
            }
            handlers[ev].Add(callback);
        }

        public void Connect()
        {
            socket = new SocketIOClient.SocketIO(url, new SocketIOClient.SocketIOOptions { ReconnectionDelay = 500 });
            socket.OnConnected += (s, e) => received.Enqueue(new SocketIOEvent("open", null));
            foreach (string ev in handlers.Keys) if (ev != "open") Listen(ev);
            var attempt = new TaskCompletionSource<bool>();
            socket.OnConnected += (s, e) => attempt.TrySetResult(true);
            socket.OnReconnectAttempt += (s, e) => attempt.TrySetResult(false);
            socket.OnError += (s, e) => attempt.TrySetResult(false);
            SocketIOClient.SocketIO connecting = socket;
            connecting.ConnectAsync().ContinueWith(t => { if (t.IsFaulted || connecting.Connected) attempt.TrySetResult(connecting.Connected); });
            Engine.busy.Add(() => !attempt.Task.IsCompleted);
        }

        void Listen(string ev)
        {
            socket.On(ev, response =>
            {
                received.Enqueue(new SocketIOEvent(ev, response.Count > 0 ? JSONObject.Create(response.GetValue(0).GetRawText()) : null));
                System.Threading.Interlocked.Increment(ref answers);
            });
        }

        public void Emit(string ev, JSONObject data)
        {
            if (socket == null || !socket.Connected) return;
            SocketIOClient.SocketIO s = socket;
            JsonElement payload = JsonDocument.Parse(data.ToString()).RootElement;
            Task sent = sending = sending.ContinueWith(t => s.EmitAsync(ev, payload)).Unwrap();
            // Frames wait for the send, then briefly for an answer: in real time a local server answers within a frame.
            int before = answers;
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Engine.busy.Add(() => !sent.IsCompleted || (System.Threading.Volatile.Read(ref answers) == before && clock.ElapsedMilliseconds < 300));
        }

        public void Close()
        {
            SocketIOClient.SocketIO s = socket;
            socket = null;
            if (s != null) s.DisconnectAsync().ContinueWith(t => s.Dispose());
        }

        void Update()
        {
            while (received.TryDequeue(out SocketIOEvent e))
                if (handlers.TryGetValue(e.name, out List<Action<SocketIOEvent>> list))
                    foreach (Action<SocketIOEvent> h in list.ToArray()) h(e);
        }

        void OnDestroy() { Close(); }
    }
}
