/// <summary>
/// Message with a numeric type, a sender and parameters; MessageType codes start at 1000.
/// </summary>
public interface IMessage
{
    int Type { get; set; }
    object Sender { get; set; }
    object[] Params { get; set; }
    string ToString();
}

public enum MessageType
{
    START_UP = 1000,
    UNPACK = 1001,
    UPDATE = 1002,
    UPDATE_COMPLETE = 1003
}
