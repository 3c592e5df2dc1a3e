/*
 * Fixed 16-byte proxy header that precedes MsgHead when TCPClict sends with an svrType other than
 * -1, and on every received frame while _isConnSvr is set. Its fields are encoded in declaration
 * order (mLen, mType, mOption, type, serverid, mCmd, mSeq), taking 4, 1, 1, 1, 4, 1 and 4 bytes.
 * The ints go through BaseMsg.ConvertByte in network byte order, and decodeHead reads the fields
 * back in the same order through SpliteHeadMsg.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using SDK.Scripts.Utils;

namespace SDK.Scripts.Network
{
    // 这个是新的定长基础类型
    // c#中byte=1,short=2,int=4,long=8

    /// 定长结构体
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ProxyMsg : BaseMsg
    {
        /// <summary>
        /// Size of the whole frame, this header included; TCPClict.SendMsg sets it to body + 32.
        /// </summary>
        public int mLen;
        public byte mType;
        public byte mOption;
        /// <summary>
        /// One byte, filled from TCPClict.SendMsg's svrType cast to byte.
        /// </summary>
        public byte type;
        public int serverid;
        /// <summary>
        /// One byte here, unlike the int command in MsgHead, so TCPClict.SendMsg truncates
        /// connCmdID: 300 is sent as 44.
        /// </summary>
        public byte mCmd;
        public int mSeq;

        /// <summary>
        /// 定长包头编码
        /// </summary>
        /// <param name="bytes">返回的包头数据</param>
        /// <returns></returns>
        public override bool encodeHead(ref byte[] bytes)
        {
            // bytes must hold at least 16 bytes; fields start at offsets 0, 4, 5, 6, 7, 11 and 12,
            // ending at 16.
            var startIndex = 0;
            ConvertByte<int>(mLen, bytes, startIndex);
            startIndex += Marshal.SizeOf(mLen.GetType());
            ConvertByte<byte>(mType, bytes, startIndex);
            startIndex += Marshal.SizeOf(mType.GetType());
            ConvertByte<byte>(mOption, bytes, startIndex);
            startIndex += Marshal.SizeOf(mOption.GetType());

            ConvertByte<byte>(type, bytes, startIndex);
            startIndex += Marshal.SizeOf(type.GetType());
            ConvertByte<int>(serverid, bytes, startIndex);
            startIndex += Marshal.SizeOf(serverid.GetType());
            ConvertByte<byte>(mCmd, bytes, startIndex);
            startIndex += Marshal.SizeOf(mCmd.GetType());
            ConvertByte<int>(mSeq, bytes, startIndex);
            startIndex += Marshal.SizeOf(mSeq.GetType());
            return true;
        }

        /// <summary>
        /// C# 定长结构解码
        /// var字段需要自己通过上一个字段的长度或者值进行后续计算分割封包
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public override bool decodeHead(ref byte[] bytes)
        {
            // Marshal.SizeOf of this Pack=1 class is 16, so input shorter than the header fails
            // before any field is read; longer input is accepted and only its first 16 bytes are
            // used.
            var len = Marshal.SizeOf(typeof(ProxyMsg));
            if (bytes.Length < len)
            {
                return false;
            }
            var startIndex = 0;
            byte[] outMsg;
            //================================
            //int mLen;
            if (SpliteHeadMsg<int>(mLen, bytes, ref startIndex, out outMsg))
            {
                // Ints are converted back from network order, so, for example, bytes 00 00 00 2A
                // give an mLen of 42; single bytes are taken as they are.
                mLen = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(outMsg, 0));
                //================================
                // byte mType;
                if (SpliteHeadMsg<byte>(mType, bytes, ref startIndex, out outMsg))
                {
                    mType = outMsg[0];
                    //================================
                    // byte mOption;
                    if (SpliteHeadMsg<byte>(mOption, bytes, ref startIndex, out outMsg))
                    {
                        mOption = outMsg[0];
                        //================================
                        // byte type;
                        if (SpliteHeadMsg<byte>(type, bytes, ref startIndex, out outMsg))
                        {
                            type = outMsg[0];
                            //================================
                            // int serverid;
                            if (SpliteHeadMsg<int>(serverid, bytes, ref startIndex, out outMsg))
                            {
                                serverid = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(outMsg, 0));
                                //================================
                                // byte mCmd;
                                if (SpliteHeadMsg<byte>(mCmd, bytes, ref startIndex, out outMsg))
                                {
                                    mCmd = outMsg[0];
                                    if (SpliteHeadMsg<int>(mSeq, bytes, ref startIndex, out outMsg))
                                    {
                                        mSeq = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(outMsg, 0));
                                        return true;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;

        }
    }

}
