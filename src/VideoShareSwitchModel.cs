/// <summary>
/// Video share switch from the GM data; nothing fills it.
/// </summary>
public class VideoShareSwitchModel
{
}
