/*
 * Byte capacities of TCPClict's receive and send buffers; larger frames are rejected.
 */
using System;

namespace SDK.Scripts.Network
{

    public class MSGSIZE
    {
        public const Int32 MAX_RECV_BUF_SIZE = 69852;
        public const Int32 MAX_SEND_BUF_SIZE = 69852;
    };
}
