/*
 * Network enums: message kind (request, response, or an error traceable to a request) and payload
 * encoding (string or proto).
 */
namespace SDK.Scripts.Network
{

    #region gdk_network_msg
    public enum MsgType
    {
        MSG_TYPE_REQ = 1, //rpc消息
        MSG_TYPE_RSP = 2, //rpc消息
        MSG_TYPE_ERROR = 3 //协议错误、校验错误可以定位到是哪个请求
    }
    #endregion
    #region gdk_network_msg
    public enum ProtoColType
    {
        STRING = 1, //string
        PROTO = 2
    }
    #endregion




}
