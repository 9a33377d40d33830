using SocketIO;
using UnityEngine;

namespace Global
{
    /// <summary>
    /// The report connection, over Core's socket component.
    /// </summary>
    public class SocketConnect
    {
        public bool _init;
        private readonly SocketIOComponent _socket;

        /// <summary>
        /// Connecting marks the socket stage; a config message from the server is handed on as
        /// LOAD_CONFIG.
        /// </summary>
        public SocketConnect(string url)
        {
            _socket = Core.Instance.GetComponent<SocketIOComponent>();
            _socket.url = url;
            _socket.On("open", e =>
            {
                _init = true;
                GlobalObserver.Invoke(SlotEvents.INIT_SOCKET, "init_socket");
            });
            _socket.On("config", e => GlobalObserver.Invoke(SlotEvents.LOAD_CONFIG, e.data));
            _socket.Connect();
        }

        public void SendInstall(UserData data)
        {
            Send("install", data);
        }

        public void SendEnterGame(UserData data)
        {
            Send("enter_game", data);
        }

        public void SendData(UserData data)
        {
            Send("data", data);
        }

        void Send(string name, UserData data)
        {
            _socket.Emit(name, JSONObject.Create(JsonUtility.ToJson(data)));
        }

        public void CloseConnect()
        {
            _socket.Close();
        }
    }
}
