/*
 * Wraps a System.Net.Sockets TCP socket using the Begin/End asynchronous pattern and reports
 * results through static events. Connect starts a non-blocking connect; ConnectCallback then marks
 * the socket connected, raises ConnectServer and starts a receive loop in which ReceiveCallback
 * raises NetDataRecv with each chunk and re-arms itself. Sends are queued with BeginSend and
 * confirmed through NetDataSend. Once connected, a socket error, a zero-byte receive or Close ends
 * the connection through OnDisConnect, which raises DisConnectServer. Callbacks may run on
 * thread-pool threads rather than Unity's main thread, and because the events are static, every
 * subscriber hears every instance.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using SDK.Scripts.Utils;

namespace SDK.Scripts.Network
{
    /// <summary>
    /// 调用Socket处理传输数据
    /// </summary>
    public class UDSocket : Component
    {
        /// <summary>
        /// 广播网络连接消息
        /// </summary>
        /// <param name="sender"></param>
        public delegate void NetConnectEventHandler(object sender);

        /// <summary>
        /// 广播网络连接失败消息
        /// </summary>
        /// <param name="sender"></param>
        public delegate void NetConnectErrorEventHandler(object sender);

        /// <summary>
        /// 广播网络断开消息
        /// </summary>
        /// <param name="sender"></param>
        public delegate void NetDisConnectEventHandler(object sender);

        /// <summary>
        /// 广播发送信息到服务器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="len"></param>
        public delegate void NetSendMsgEventHandler(object sender, int len);

        /// <summary>
        /// 广播从服务器返回的消息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        public delegate void NetRecvMsgEventHandler(object sender, byte[] msg, int len);

        private AsyncCallback _connectCallback;
        /// <summary>
        /// Static, so Close on all instances serializes on one lock.
        /// </summary>
        private static readonly object locker = new object();
        private AsyncCallback _receiveCallback;
        private AsyncCallback _sendCallback;
        private Socket _socket;
        /// <summary>
        /// Receive capacity for each BeginReceive, larger than TCPClict's 69852-byte buffer.
        /// </summary>
        private static int MAX_BUFF_SIZE = 100000;
        /// <summary>
        /// Set by OnConnect and cleared by OnDisConnect; sends are refused and received data is
        /// ignored while it is false.
        /// </summary>
        private bool _isConnect;

        public bool IsConnected
        {
            get
            {
                // IsConnected needs both a socket and the _isConnect flag; OnDisConnect and
                // OnConnectError null the socket.
                if (_socket == null)
                    return false;
                return _isConnect;
            }
        }

        /// <summary>
        /// 当连接到服务器的时候广播消息
        /// </summary>
        public static event NetConnectEventHandler ConnectServer;
        public static event NetConnectErrorEventHandler ConnectError;
        public static event NetDisConnectEventHandler DisConnectServer;

        /// <summary>
        /// 当接收到数据的时候广播消息
        /// </summary>
        public static event NetRecvMsgEventHandler NetDataRecv;
        /// <summary>
        /// 发送数据时，增加广播
        /// </summary>
        public static event NetSendMsgEventHandler NetDataSend;

        /// <summary>
        /// 为类结构体新声明类型，方便用来传输数据
        /// </summary>
        public struct SvrAddr
        {
            public string ip { get; set; }
            public int port { get; set; }


            public SvrAddr(string i = "0", int p = 0)
            {
                ip = i;
                port = p;
            }
        }

        /// <summary>
        /// 外部连接接口 传入服务器的ip地址和端口
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool Connect(string ip, int port)
        {
            var svrAddr = new SvrAddr(ip, port)
            {
                ip = ip,
                port = port
            };

            // Only an empty ip is rejected here, with a warning and a false return and no
            // ConnectError event.
            if (string.Compare(svrAddr.ip, string.Empty) == 0)
            {
                Debuger.LogWarning("warning : ip is null");
                return false;
            }
            return Connect(svrAddr);
        }

        /// <summary>
        /// 使用Socket连接服务器
        /// </summary>
        /// <param name="addr"></param>
        /// <returns></returns>
        private bool Connect(SvrAddr addr)
        {
            try
            {
                string ip = addr.ip;
                AddressFamily ipadd = AddressFamily.InterNetwork;
                _socket = new Socket(ipadd, SocketType.Stream, ProtocolType.Tcp); //!@ 每次新建一个Socket
                // IPv4 only; NoDelay turns off Nagle's algorithm, so small frames are not held
                // back for coalescing.
                _socket.NoDelay = true;
                // IPAddress.Parse does no DNS lookup, so ip must be a literal address.
                IPEndPoint point = new IPEndPoint(IPAddress.Parse(ip), addr.port);
                // 定义状态
                StateObject stateObject = new StateObject(_socket, addr, MAX_BUFF_SIZE);

                if (_connectCallback == null)
                {
                    _connectCallback = ConnectCallback;
                }
                _socket.BeginConnect(point, _connectCallback, stateObject);
            }
            catch (SocketException ex)
            {
                Debuger.LogError("connet error : " + ex.Message);
                // A SocketException during setup is reported through ConnectError as well as
                // through the false return.
                OnConnectError();
                return false;
            }
            // true means the connect was started; its outcome arrives later through ConnectServer
            // or ConnectError.
            return true;
        }

        /// <summary>
        /// 关闭 socket 客户端
        /// </summary>
        public void Close()
        {
            // Shutdown and Close run only on a socket that reports Connected. OnDisConnect in the
            // finally block runs even if they throw, and its _isConnect guard means repeated Close
            // calls raise DisConnectServer at most once per connection.
            lock (locker)
            {
                if (_socket != null)
                {
                    try
                    {
                        if (_socket.Connected)
                        {
                            _socket.Shutdown(SocketShutdown.Both);
                            _socket.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        Debuger.LogError("close socket error :" + ex.Message);
                    }
                    finally
                    {
                        OnDisConnect();
                    }
                }
                else
                {
                    Debuger.LogWarning("close socket fail,socket is null");
                }
            }
        }

        /// <summary>
        /// 当连接服务器的时候触发
        /// </summary>
        /// <param name="state"></param>
        private void OnConnect(StateObject state)
        {
            // The flag is set before ConnectServer so handlers can send at once, as
            // TCPClict.OnConnectSuccess does; receiving starts only after the handlers ran, so
            // data subscribers added there miss nothing.
            _isConnect = true;
            if (ConnectServer != null)
            {
                ConnectServer(this);
            }
            else
            {
                Debuger.Log("ConnectedServer is null !");
            }
            RecvMsg(state);
        }
        /// <summary>
        /// OnDisConnect
        /// </summary>
        private void OnDisConnect()
        {
            if (!_isConnect)
            {
                Debuger.Log("已经在断开状态");
                return;
            }
            // _isConnect is cleared first so that nested calls stop at the guard above, and
            // _socket is nulled before DisConnectServer so handlers already see IsConnected as
            // false.
            _isConnect = false;
            Common.SafeCall(() =>
            {
                _socket = null;
                if (DisConnectServer != null)
                {
                    DisConnectServer(this);
                }
            });
        }

        /// <summary>
        /// Nulls the socket and raises ConnectError, to which TCPClict answers with
        /// NetConnEvent(false).
        /// </summary>
        private void OnConnectError()
        {
            Common.SafeCall(() =>
            {
                _socket = null;
                if (ConnectError != null)
                {
                    ConnectError(this);
                }
            });
        }

        /// <summary>
        /// 发送消息到服务器
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public bool SendMsg(byte[] bytes, int len)
        {
            // A zero or negative len returns false without touching the connection; sending while
            // not connected closes and returns false.
            if (len <= 0)
            {
                return false;
            }

            if (!_isConnect || _socket == null)
            {
                Debuger.LogError("not connecting srv!");
                Close();
                return false;
            }
            try
            {
                if (_sendCallback == null)
                {
                    _sendCallback = SendCallback;
                }
                // The socket is the callback state so that SendCallback can call EndSend; true
                // only means the send was queued.
                _socket.BeginSend(bytes, 0, len, SocketFlags.None, _sendCallback, _socket);
                return true;
            }
            catch (SocketException ex)
            {
                Debuger.LogError("send msg SocketException error : " + ex.Message);
                Close();
                return false;
            }
            catch (NullReferenceException ex)
            {
                Debuger.LogError("send msg NullReferenceException error : " + ex.Message);
                Close();
                return false;
            }
        }
            
        public void RecvMsg(StateObject state)
        {
            if (_receiveCallback == null)
            {
                _receiveCallback = ReceiveCallback;
            }
              
            // Reads into state.buffer from index recvSize, which nothing here changes from 0, so
            // each receive may fill up to recvBuffer (100000) bytes.
            state.socket.BeginReceive(state.buffer, state.recvSize, state.recvBuffer - state.recvSize, SocketFlags.None, _receiveCallback, state);
            
        }

        /// <summary>
        /// 建立新连接 进行回调
        /// </summary>
        /// <param name="ar"></param>
        protected void ConnectCallback(IAsyncResult ar)
        {
            // Runs when the connect finishes; the log in finally runs on both outcomes, before the
            // early return on failure.
            var state = (StateObject)ar.AsyncState;
            var handle = state.socket;
            if (handle == null)
            {
                Debuger.LogError("Error : socket == null");
                return;
            }
            bool isSucc = false;
            try
            {
                handle.EndConnect(ar);
                isSucc = true;
            }
            catch (SocketException ex)
            {
                Debuger.LogError("connect call back is error : " + ex.Message);
                if (!isSucc)
                    OnConnectError();
                return;
            }
            finally
            {
                Debuger.Log("conn server " + state.addr.ip + ":" + state.addr.port + " " + isSucc);
            }
            OnConnect(state);
        }

        /// <summary>
        /// 接收服务器响应过来的数据
        /// </summary>
        /// <param name="ar"></param>
        protected void ReceiveCallback(IAsyncResult ar)
        {
            
            var state = (StateObject)ar.AsyncState;
            var handle = state.socket;

            // When the socket was closed or never counted as connected, the result is not ended
            // and the receive loop stops here.
            if (handle != null && handle.Connected && _isConnect)
            {
                try
                {
                    int recvLenth = handle.EndReceive(ar);
                    // Zero bytes means the peer closed its side in an orderly way.
                    if (recvLenth == 0)
                    {
                        Debuger.Log("接收数据正常退出");
                        Close();
                    }
                    else if (recvLenth < 0)
                    {
                        Debuger.LogError("Error : the data is < 1 bit");
                    }
                    else
                    {
                        if (NetDataRecv != null)
                        {
                            // Listeners get the shared buffer and must copy the first recvLenth
                            // bytes before returning, since the buffer is cleared and reused for
                            // the next receive.
                            NetDataRecv(this, state.buffer, recvLenth); //回调
                        }
                        Array.Clear(state.buffer, 0, recvLenth);
                        if (_isConnect) RecvMsg(state); // a listener may have closed the socket
                    }
                }
                catch (SocketException se)
                {
                    Debuger.LogError("recv msg error : " + se.Message);
                    // 减少重复的引起关闭和可能影响的问题
                    Close();
                }
                catch (ObjectDisposedException se)
                {
                    Debuger.LogError("object disposed exception :" + se.Message);
                    Close();
                }
            }
        }

        /// <summary>
        /// 发送数据之后的回调
        /// </summary>
        /// <param name="ar"></param>
        private void SendCallback(IAsyncResult ar)
        {
            int sentLength;
            try
            {
                // A non-positive count or any exception while ending the send closes the
                // connection; otherwise NetDataSend reports the bytes sent.
                sentLength = ((Socket)ar.AsyncState).EndSend(ar);
                if (sentLength <= 0)
                {
                    Debuger.LogError("Error ：send data <= zero");
                    Close();
                }
                else
                {
                    if (NetDataSend != null)
                    {
                        NetDataSend(this, sentLength);
                    }
                }
            }
            catch (Exception ex)
            {
                Debuger.LogWarning("send msg call back error : " + ex.Message);
                Close();
            }
        }

        /// <summary>
        /// 在 Socket 中设置转输的状态类 StateObject
        /// </summary>
        public class StateObject
        {
            /// <summary>
            /// addr only feeds the connect log; buffer, recvBuffer (its capacity) and recvSize (the
            /// write offset) drive BeginReceive.
            /// </summary>
            public SvrAddr addr { get; set; }
            public Socket socket { get; set; }
            public byte[] buffer;
            public int recvBuffer;
            public ushort recvSize { get; set; }

            public StateObject(Socket socket, SvrAddr addr,int bufferSize)
            {
                this.socket = socket;
                this.addr = addr;
                recvBuffer = bufferSize;
                buffer = new byte[recvBuffer];
                recvSize = 0;
            }

            public void Reset()
            {
                socket = null;
            }
        }
    }
}
