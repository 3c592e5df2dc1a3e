/*
 * Runs one TCP client session on top of UDSocket. Outgoing messages are framed into a send buffer
 * and flushed to the socket. Incoming bytes are gathered in a receive buffer, split into NetMsg
 * frames, gunzipped when flagged and raised through the static NetDataRecv event. The expected
 * order is to construct with ip and port, then call Connect, which subscribes to UDSocket's
 * connect, error and disconnect events and starts an asynchronous connect; OnConnectSuccess then
 * subscribes to incoming data and flushes anything queued earlier. All buffer state is guarded by
 * one static lock, which UDSocket's receive callback also takes through OnRecvMessage.
 */
using System;
using SDK.Scripts.Utils;
using ICSharpCode.SharpZipLib.GZip;
using System.IO;

namespace SDK.Scripts.Network
{
    /// <summary>
    /// 管理中心 处理消息的收发 数据包的拼接拆箱 以及与目标服务器的连接
    /// </summary>
    public class TCPClict
    {
        /// <summary>
        /// Static, so it is shared by every instance. C# locks are re-entrant, which lets Close,
        /// SendMessage and ParseMessage nest inside each other's locked sections on one thread.
        /// </summary>
        private static readonly object _locker = new object();
        /// <summary>
        /// Holds received bytes not yet parsed into frames, from index 0 up to _bufRecv_len;
        /// leftovers are moved to the front after each parse.
        /// </summary>
        private byte[] _bufferRecv = new byte[MSGSIZE.MAX_RECV_BUF_SIZE];
        private byte[] _bufferSend = new byte[MSGSIZE.MAX_SEND_BUF_SIZE];
        private int _bufRecv_len = 0;
        private int _bufSend_len = 0;
        private string _ip = string.Empty;
        private int _port;
        /// <summary>
        /// Set to true by the public constructor, so every received frame is expected to start with
        /// a 16-byte ProxyMsg header.
        /// </summary>
        private bool _isConnSvr;
        private bool _isDestroy;

        UDSocket _udsocket = null;

        /// <summary>
        /// 连接是否启动
        /// </summary>
        public bool IsConnected
        {
            get { return _udsocket != null && _udsocket.IsConnected; }
        }

        /// <summary>
        /// 连接的事件
        /// </summary>
        /// <param name="ret"></param>
        public delegate void NetConnectEventHandler(bool ret);

        /// <summary>
        /// 断开链接的事件
        /// </summary>
        public delegate void NetDisEventHandler();

        /// <summary>
        /// 接收数据的事件
        /// </summary>
        /// <param name="msg"></param>
        public delegate void NetRecvDataEventHandler(NetMsg msg);

        /// <summary>
        /// 当连接的时候广播
        /// </summary>
        public static event NetConnectEventHandler NetConnEvent;
        /// <summary>
        /// 当断开的时候广播
        /// </summary>
        public static event NetDisEventHandler NetDisEvent;
        /// <summary>
        /// 当收到消息的时候广播
        /// </summary>
        public static event NetRecvDataEventHandler NetDataRecv;


        /// <summary>
        /// 初始化构建方法
        /// </summary>
        private TCPClict() { }

        /// <summary>
        /// 构建方法 传入目标服务器的相关参数
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public TCPClict(string ip, int port)
        {
            _isConnSvr = true;
            ReLacation(ip, port);
        }

        /// <summary>
        /// 资源释放 重置
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public void ReLacation(string ip = "", int port = 0)
        {
            _ip = ip;
            _port = port;
        }
        /// <summary>
        /// 清理缓存数据
        /// </summary>
        private void Reset()
        {
            lock (_locker)
            {
                _bufferRecv = new byte[MSGSIZE.MAX_RECV_BUF_SIZE];
                _bufferSend = new byte[MSGSIZE.MAX_SEND_BUF_SIZE];
                _bufRecv_len = 0;
                _bufSend_len = 0;
            }

        }

        /// <summary>
        /// 开始连接 处理各种事件回调
        /// </summary>
        public void Connect()
        {
            // Closing first drops the previous UDSocket and its subscriptions, so repeated Connect
            // calls do not attach the handlers twice.
            Close();
            // UDSocket's events are static, so these handlers hear every UDSocket instance until
            // Close removes them.
            UDSocket.ConnectServer += OnConnectSuccess;
            UDSocket.ConnectError += OnConnectError;
            UDSocket.DisConnectServer += OnDisConnect;
            StartConn();
        }

        /// <summary>
        /// 连接UDSocket 的连接
        /// </summary>
        private void StartConn()
        {
            lock (_locker)
            {
                if (_udsocket == null)
                {
                    _udsocket = new UDSocket();
                }
                if (!_udsocket.Connect(_ip, _port))
                {
                    // This also covers an empty ip, for which UDSocket.Connect returns false
                    // without raising ConnectError, so NetConnEvent(false) still reaches
                    // listeners.
                    OnConnectError(null);
                }
            }
        }

        /// <summary>
        /// 重置连接挂载的事件 并且释放掉该socket
        /// </summary>
        public void Close(bool isUp = true,int ret = 0)
        {
            lock (_locker)
            {
                if (_udsocket != null)
                {
                    // Handlers are removed before the socket closes, so the DisConnectServer event
                    // that UDSocket raises during _udsocket.Close no longer reaches OnDisConnect.
                    UDSocket.NetDataRecv -= OnRecvMessage;
                    UDSocket.ConnectServer -= OnConnectSuccess;
                    UDSocket.ConnectError -= OnConnectError;
                    UDSocket.DisConnectServer -= OnDisConnect;

                    if (isUp)
                    {
                        // 为了不影响逻辑 关闭前发一次有包数据包
                        SendMessage();
                    }
                    // Reset discards whatever is still queued or buffered, including any sends the
                    // flush above did not deliver.
                    Reset();
                    _udsocket.Close();
                    _udsocket = null;
                    // 如果是登出处理，Close后不获得OnDisConnect的通知，不会触发后续流程
                    if (!isUp)
                    {
                        OnDisConnect(null);
                    }
                }

            }
        }

        /// <summary>
        /// 经过上面流程之后 会成功的连接目标服务器
        /// 如果成功连接上 会挂载数据接收的事件，并将连接成功的标识返回
        /// </summary>
        /// <param name="sender"></param>
        private void OnConnectSuccess(object sender)
        {
            // Subscribing here works because UDSocket starts receiving only after raising
            // ConnectServer, so the first incoming chunk already reaches OnRecvMessage; the flush
            // then sends whatever was queued while the connect was pending.
            UDSocket.NetDataRecv += OnRecvMessage;
            SendMessage();
            if (NetConnEvent != null)
            {
                NetConnEvent.Invoke(true);
            }
        }

        /// <summary>
        /// 数据信息接收出现问题 则抛出连接断开
        /// </summary>
        /// <param name="sender"></param>
        private void OnConnectError(object sender)
        {
            UDSocket.NetDataRecv -= OnRecvMessage;
            if (NetConnEvent != null)
            {
                NetConnEvent.Invoke(false);
            }
        }

        private void OnDisConnect(object sender)
        {
            if (NetDisEvent != null)
            {
                NetDisEvent.Invoke();
            }
        }

        public int SendMsg(int reqID, int cmdID, int option, byte[] msg, int connCmdID, int serverId, int svrType)
        {
            // Returns the frame size when queued, -1 when there is no socket or the send buffer
            // lacks room, and 0 if encoding fails. An svrType of -1 sends a bare MsgHead frame;
            // anything else adds a ProxyMsg, so a 100-byte body gives a proxy mLen of 132, a
            // MsgHead mLen of 116 and a 132-byte frame. option, svrType and connCmdID are cut to
            // one byte.
            ProxyMsg proxyMsg = null;
            if (svrType != -1)
            {
                proxyMsg = new ProxyMsg
                {
                    mLen = msg.Length + NetMsg.MSG_HEADER_LEN + NetMsg.PROXYMSG_HEAD_LEN,
                    mType = 1,
                    mOption = (byte)option,
                    type = (byte)svrType,
                    serverid = serverId,
                    mCmd = (byte)connCmdID,
                    mSeq = reqID
                };
            }

            // 创建数据包实例
            MsgHead msgHead = new MsgHead
            {
                mLen = msg.Length + NetMsg.MSG_HEADER_LEN,
                mType = 1,
                mOption = (byte)option,
                mReserve = 0,
                mCmd = cmdID,
                mSeq = reqID
            };

            NetMsg netMsg = new NetMsg
            {
                msgProxy = proxyMsg,
                msgHead = msgHead,
                msgBody = msg
            };

            byte[] bytes = null;
            if (netMsg.ObjectToBytes(ref bytes))
            {
                return CacheSendBuffer(bytes, bytes.Length);
            }

            Debuger.LogError("SendMsg faild!");
            return 0;
        }

        /// <summary>
        /// Frames without a proxy header; the zeros passed for connCmdID and serverId go unused
        /// when svrType is -1.
        /// </summary>
        public int SendMsg(int reqID, int cmdID, int option, byte[] msg)
        {
            return SendMsg(reqID, cmdID, option, msg, 0, -1, -1);
        }

        /// <summary>
        /// 收到消息的回调  收到数据信息之后交给 OnRecvMessage 进行解析
        /// 这里面 _bufferRecv 和 _bufRecv_len 的维护挺重要，有数据时有_bufRecv_len=len 将接收缓存数据前移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="msg"></param>
        /// <param name="len"></param>
        private void OnRecvMessage(object sender, byte[] msg,int len)
        {
            lock (_locker)
            {
                var copied = 0;
                while (copied < len)
                {
                    // When the rest will not fit, complete frames are parsed out first to make
                    // room. len can exceed the whole buffer, because UDSocket receives up to
                    // 100000 bytes at a time, so the data is copied in chunks.
                    if (_bufRecv_len + (len - copied) > MSGSIZE.MAX_RECV_BUF_SIZE)
                    {
                        ParseMessage();
                        // ParseMessage may have closed the connection on a bad frame, which nulls
                        // _udsocket.
                        if (_udsocket == null)
                        {
                            return;
                        }
                    }
                    var count = Math.Min(len - copied, MSGSIZE.MAX_RECV_BUF_SIZE - _bufRecv_len);
                    // Zero room after a parse means one incomplete frame fills the buffer. For
                    // example, with 69800 bytes held and 100 arriving, 52 are copied, the next
                    // parse frees nothing and count becomes 0.
                    if (count <= 0)
                    {
                        Debuger.LogError("recv buffer full, bufRecv_len = " + _bufRecv_len + " , len = " + len);
                        Close(false, -2);
                        return;
                    }
                    Array.Copy(msg, copied, _bufferRecv, _bufRecv_len, count);
                    _bufRecv_len += count;
                    copied += count;
                }
                ParseMessage();
            }
        }

        private bool ParseMessage()
        {
            lock (_locker)
            {
                Common.SafeCall(() =>
                {
                    if (_bufRecv_len > 0)        // 当接收的数据大于零
                    {
                        int offset = 0;
                        var addByte = 0;
                        var isParse = true;
                        int ret = 1;
                        while (isParse)     // 在这个解析的小循环中不断地通过 BytesToObject 将数据一个个地拆包, offset 是拆到哪了
                        {
                            // BytesToObject advances offset even when it fails part way, so
                            // addByte, which is set only after a full frame, is the count of bytes
                            // consumed.
                            if (offset < _bufRecv_len)
                            {
                                NetMsg msg = new NetMsg();
                                // 如果解析例程中无法再解出另一个包（数据包小于消息包头）则跳出拆包的小循环
                                if (!msg.BytesToObject(_isConnSvr, _bufferRecv, ref offset, _bufRecv_len - offset, out ret))  //解析出一个个包
                                {
                                    isParse = false;
                                    // ret 1 means an incomplete frame, which stays in the buffer
                                    // for the next receive.
                                    if (ret != -1)
                                    {
                                        break;
                                    }
                                    // 出错的话，直接就断了。
                                    Close(false,-2);
                                    break;
                                }
                                // >> binds tighter than &, so this tests bit 2 of mOption; for
                                // example, 4 or 5 unzip the body, while 3 does not.
                                if ((msg.msgHead.mOption >> 2 & 1) == 1)
                                {
                                    msg.msgBody = UnZip(msg.msgBody);
                                }
                                addByte = offset;
                                Common.SafeCall(() =>
                                {
                                    if (NetDataRecv != null)
                                    {
                                        NetDataRecv(msg);
                                    }
                                });
                            }
                            else
                            {
                                isParse = false;
                            }
                        }
                        // Close inside the loop resets _bufRecv_len to 0, so when a frame was
                        // already consumed this check stops the compaction below from copying a
                        // negative length.
                        if (_bufRecv_len < addByte)
                        {
                            Close(false, -2);
                            return;
                        }
                        // For example, with 50 bytes held and two 20-byte frames parsed, addByte
                        // is 40; the last 10 bytes move to index 0 and _bufRecv_len becomes 10.
                        if (addByte > 0) // 移动剩余的数组数据
                        {
                            Array.Copy(_bufferRecv, addByte, _bufferRecv, 0, _bufRecv_len - addByte);
                            _bufRecv_len -= addByte;
                            Array.Clear(_bufferRecv, _bufRecv_len,
                                _bufferRecv.Length - _bufRecv_len);
                        }
                    }
                }, () =>
                {
                    Close(false, -2);
                });
                return true;
            }
        }

        private byte[] UnZip(byte[] source)
        {
            MemoryStream dstream = new MemoryStream();
            try
            {
                using (MemoryStream ms = new MemoryStream(source))
                {
                    using (GZipInputStream stream = new GZipInputStream(ms))
                    {
                        // Decompresses in chunks of up to MAX_RECV_BUF_SIZE until Read returns 0.
                        // On a gzip error it logs and returns whatever was written before the
                        // failure, which may be an empty array.
                        Int32 size = MSGSIZE.MAX_RECV_BUF_SIZE;
                        var bytes = new byte[size];
                        while (size > 0)
                        {
                            size = stream.Read(bytes, 0, size);
                            dstream.Write(bytes, 0, size);
                        }
                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                Debuger.LogError("unzip error : " + ex.Message);
            }
            return dstream.ToArray();
        }

        /// <summary>
        /// Appends to the pending send buffer only while a UDSocket exists, returning -1 if there
        /// is none or if the frame would overflow MAX_SEND_BUF_SIZE, then tries to flush at once.
        /// If the socket is not connected yet, the bytes wait for OnConnectSuccess.
        /// </summary>
        private int CacheSendBuffer(byte[] bytes, int len)
        {
            lock (_locker)
            {
                if (_udsocket != null)
                {
                    if (_bufSend_len + len > MSGSIZE.MAX_SEND_BUF_SIZE)
                    {
                        return -1;
                    }
                    Array.Copy(bytes, 0, _bufferSend, _bufSend_len, len);
                    _bufSend_len += len;
                    SendMessage();
                    return bytes.Length;
                }
            }
            return -1;
        }
        private int SendMessage()
        {
            lock (_locker)
            {
                if (_udsocket != null && _udsocket.IsConnected)
                {
                    if (_bufSend_len > 0)
                    {
                        // A separate copy goes to the asynchronous send, because the pending
                        // buffer is cleared right after BeginSend is queued.
                        var tempBuffer = new byte[_bufSend_len];
                        Array.Copy(_bufferSend, 0, tempBuffer, 0, _bufSend_len);
                        if (_udsocket.SendMsg(tempBuffer, _bufSend_len))
                        {
                            Array.Clear(_bufferSend, 0, _bufSend_len);
                            _bufSend_len = 0;
                        }
                        else
                        {
                            // A failed send while still connected keeps the bytes for the next
                            // flush; once disconnected, they are dropped.
                            if (!_udsocket.IsConnected)
                            {
                                Array.Clear(_bufferSend, 0, _bufSend_len);
                                _bufSend_len = 0;
                            }
                        }
                    }
                    // 1 means the socket was connected, whether or not anything was pending or
                    // sent; -1 means there was no connected socket.
                    return 1;
                }
                return -1;
            }
        }
    }
}
