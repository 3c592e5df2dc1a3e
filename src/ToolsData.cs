/// <summary>
/// Stock of one tool.
/// </summary>
public class ToolsData
{
    public int num;
}
