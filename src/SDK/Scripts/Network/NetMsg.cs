/*
 * Converts a whole frame to and from bytes: an optional 16-byte ProxyMsg header, then the 16-byte
 * MsgHead, then the body. ObjectToBytes builds an outgoing frame whose size comes from the
 * outermost header's mLen. BytesToObject pulls one frame off a receive buffer and reports, through
 * its return value and ret, whether to wait for more data or give up.
 */
using System;
using SDK.Scripts.Utils;

namespace SDK.Scripts.Network
{
    [Serializable]
    public class NetMsg
    {
        public const int PROXYMSG_HEAD_LEN = 16;
        public const int MSG_HEADER_LEN = 16;

        public ProxyMsg msgProxy;
        public MsgHead msgHead;
        public byte[] msgBody;

        public bool ObjectToBytes(ref byte[] bytes)
        {
            int offset = 0;
            // 为了兼容老的协议保留判断
            if (msgProxy != null)
            {
                // mLen must be the full frame size. For example, a 10-byte body gives a proxy mLen
                // of 42, with the proxy header at 0-15, MsgHead at 16-31 and the body at 32-41; a
                // smaller value makes a copy below throw.
                bytes = new byte[msgProxy.mLen];
                byte[] proxy_msg_head_buff = new byte[PROXYMSG_HEAD_LEN];
                if (!msgProxy.encodeHead(ref proxy_msg_head_buff))
                {
                    Debuger.LogError("porxy msg copy error");
                    return false;
                }
                Array.Copy(proxy_msg_head_buff, 0, bytes, offset, PROXYMSG_HEAD_LEN);
                offset += PROXYMSG_HEAD_LEN;
            }
            else
            {
                bytes = new byte[msgHead.mLen];
            }
            byte[] head_buff = new byte[MSG_HEADER_LEN];
            if (msgHead.encodeHead(ref head_buff))
            {
                Array.Copy(head_buff, 0, bytes, offset, MSG_HEADER_LEN);
                offset += MSG_HEADER_LEN;
                Array.Copy(msgBody,0,bytes,offset,msgBody.Length);

                return true;
            }
            Debuger.LogError("head msg copy error");
            return false;
        }

        public bool BytesToObject(bool isConnSvr, byte[] bytes, ref int offset, int len, out int ret)
        {
            // Returning false with ret 1 means the frame is not complete yet and the caller should
            // keep the bytes. ret -1 means a header could not be decoded or was invalid. offset
            // advances past each header read, even when false is returned.
            ret = 1;  // success default

            // ---------------------------------------------
            ProxyMsg proxyMsg = new ProxyMsg();
            // 为了兼容老的协议
            if (isConnSvr)
            {
                if ((PROXYMSG_HEAD_LEN + MSG_HEADER_LEN) > len)
                {
                    return false;
                }

                byte[] proxy_head_buff = new byte[PROXYMSG_HEAD_LEN];
                Array.Copy(bytes, offset, proxy_head_buff, 0, PROXYMSG_HEAD_LEN);
                offset += PROXYMSG_HEAD_LEN;
                if (!proxyMsg.decodeHead(ref proxy_head_buff))
                {
                    ret = -1; // error
                    return false;
                }
                if (proxyMsg.mLen > len)
                {
                    return false;
                }
            }
            else
            {
                proxyMsg.mCmd = 0;
                proxyMsg.type = 0;
                if (MSG_HEADER_LEN > len)
                {
                    return false;
                }
            }

            // Without a proxy header, a blank ProxyMsg is still stored, so msgProxy is never null
            // from here on.
            msgProxy = proxyMsg;

            // -----------------------------------------------
            byte[] head_buff = new byte[MSG_HEADER_LEN];
            Array.Copy(bytes, offset, head_buff, 0, MSG_HEADER_LEN);
            offset += MSG_HEADER_LEN;
            MsgHead msgHead = new MsgHead();
            if (!msgHead.decodeHead(ref head_buff))
            {
                ret = -1; // error
                return false;
            }
            // len counts from the start of this frame, so, for example, an mLen of 24 with 20
            // bytes available means wait for more.
            if (msgHead.mLen > len)
            {
                return false;
            }
            this.msgHead = msgHead;

            // -------------------------------------------------
            var bodyLen = msgHead.mLen - MSG_HEADER_LEN;
            if (bodyLen < 0)
            {
                ret = -1; // error
                return false;
            }
            msgBody = new byte[bodyLen];
            Array.Copy(bytes, offset, msgBody, 0, bodyLen);
            offset += bodyLen;

            return true;//all success
        }
    }
}
