/*
 * Base for fixed-length packet headers, with helpers that write numeric fields into a byte array
 * in network (big-endian) order and cut fixed-size fields back out. Subclasses override encodeHead
 * and decodeHead: encoding calls ConvertByte field by field, advancing a running offset by each
 * field's marshalled size, and decoding calls SpliteHeadMsg in the same order to read the fields
 * back. MsgHead is the 16-byte message header, laid out on the wire as mLen, mType, mOption,
 * mReserve, mCmd, mSeq, which is not the order its fields are declared in.
 */
using System;
using System.Runtime.InteropServices;
using System.Net;
using SDK.Scripts.Utils;

namespace SDK.Scripts.Network
{
    // 这个是新的定长基础类型
    // c#中byte=1,short=2,int=4,long=8
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class BaseMsg
    {
        /// <summary>
        /// Static, so every BaseMsg and subclass instance shares this one lock in SpliteHeadMsg.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>
        /// HostToNetworkOrder网络序转字节
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="con"></param>
        /// <param name="bytes"></param>
        /// <param name="startIndex"></param>
        protected void ConvertByte<T>(T con, byte[] bytes, int startIndex)
        {
            // Marshal.SizeOf gives 4 for int, 2 for short and 1 for byte, which sets the number of
            // bytes written.
            int length = Marshal.SizeOf(con.GetType());
            byte[] value = new byte[length];
            // HostToNetworkOrder followed by BitConverter yields big-endian bytes on any host; for
            // example, int 16 becomes 00 00 00 10 and short 1 becomes 00 01.
            if (typeof(T) == typeof(short) || typeof(T) == typeof(int))
            {
                value = typeof(T) == typeof(short)
                    ? BitConverter.GetBytes(IPAddress.HostToNetworkOrder(Convert.ToInt16(con)))
                    : BitConverter.GetBytes(IPAddress.HostToNetworkOrder(Convert.ToInt32(con)));
            }
            else if (typeof(T) == typeof(byte))
            {
                value[0] = Convert.ToByte(con);
            }
            // The caller must size bytes so that startIndex + length fits, or Array.Copy throws.
            Array.Copy(value, 0, bytes, startIndex, length);
        }

        /// <summary>
        /// 分割数据判断是否越位
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="con"></param>
        /// <param name="bytes"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteResult"></param>
        /// <returns></returns>
        protected bool SpliteHeadMsg<T>(T con, byte[] bytes, ref int startIndex, out byte[] byteResult)
        {
            lock (locker)
            {
                // con is used only for its size. On success, byteResult holds the next length
                // bytes and startIndex moves past them. If too few bytes remain, it logs, returns
                // false and leaves startIndex unchanged, with byteResult a zeroed array of that
                // length.
                var length = Marshal.SizeOf(con.GetType());
                byteResult = new byte[length];
                if (startIndex + length > bytes.Length)
                {
                    Debuger.LogError("SpliteHeadMsg startIndex = " + startIndex + " , length =" + length + " , bytes.Length = " + bytes.Length+",con = "+con.ToString());
                    return false;
                }
                Array.Copy(bytes, startIndex, byteResult, 0, length);
                startIndex = startIndex + length;
                return true;
            }
        }

        /// <summary>
        /// The base versions do nothing and report failure; MsgHead and ProxyMsg override both.
        /// </summary>
        public virtual bool encodeHead(ref byte[] bytes)
        {
            return false;
        }

        public virtual bool decodeHead(ref byte[] bytes)
        {
            return false;
        }
    }

    /// 定长结构体
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class MsgHead : BaseMsg
    {
        /// <summary>
        /// Total frame length in bytes, header included: TCPClict.SendMsg sets it to body length +
        /// 16, and NetMsg reads the body as mLen - 16.
        /// </summary>
        public int mLen;
        public byte mType;
        public short mReserve;
        public int mCmd;
        public int mSeq;
        /// <summary>
        /// 加密选项： bit0 常规异或加密开关; bit1 xor变种异或加密开关;bit2压缩选项
        /// </summary>
        public byte mOption;

        /// <summary>
        /// 定长包头编码
        /// var字段需要自己通过上一个字段的长度或者值进行后续计算分割封包
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public override bool encodeHead(ref byte[] bytes)
        {
            // Writes 4+1+1+2+4+4 = 16 bytes, matching NetMsg.MSG_HEADER_LEN, so bytes must hold at
            // least 16; it always returns true.
            var startIndex = 0;
            ConvertByte<int>(mLen, bytes, startIndex);
            startIndex += Marshal.SizeOf(mLen.GetType());
            ConvertByte<byte>(mType, bytes, startIndex);
            startIndex += Marshal.SizeOf(mType.GetType());
            // mOption goes right after mType on the wire although it is declared last; decodeHead
            // reads the fields in the same order.
            ConvertByte<byte>(mOption, bytes, startIndex);
            startIndex += Marshal.SizeOf(mOption.GetType());
            ConvertByte<short>(mReserve, bytes, startIndex);
            startIndex += Marshal.SizeOf(mReserve.GetType());
            ConvertByte<int>(mCmd, bytes, startIndex);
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
            // Marshal.SizeOf of this sequential, Pack=1 class is 16, the same as the encoded
            // header, so shorter input fails before any field is read.
            var len = Marshal.SizeOf(typeof(MsgHead));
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
                        // short mReserve;
                        if (SpliteHeadMsg<short>(mReserve, bytes, ref startIndex, out outMsg))
                        {
                            mReserve = IPAddress.NetworkToHostOrder(BitConverter.ToInt16(outMsg, 0));
                            //================================
                            // int mCmd;
                            if (SpliteHeadMsg<int>(mCmd, bytes, ref startIndex, out outMsg))
                            {
                                mCmd = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(outMsg, 0));
                                //================================
                                // int mSeq;
                                if (SpliteHeadMsg<int>(mSeq, bytes, ref startIndex, out outMsg))
                                {
                                    mSeq = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(outMsg, 0));

                                    // A negative length, for example when the first byte is 0x80
                                    // or above, is logged and rejected; NetMsg.BytesToObject then
                                    // reports ret -1.
                                    if (mLen < 0)
                                    {
                                        Debuger.LogError("len=" + mLen + ",mType=" + mType + ",mOption=" + mOption + ",mReserve=" + mReserve + ",mCmd=" + mCmd + ",mSeq=" + mSeq);
                                        return false;
                                    }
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
    }
}
