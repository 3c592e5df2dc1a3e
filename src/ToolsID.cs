/// <summary>
/// Tool ids reported when a tool is used; each value is its own name.
/// </summary>
public class ToolsID
{
    public static string TOOL_ELIMATE3ONE = "TOOL_ELIMATE3ONE";
    public static string TOOL_ADDBALL = "TOOL_ADDBALL";
    public static string TOOL_ELIMATEONELINE = "TOOL_ELIMATEONELINE";
    public static string TOOL_EFFECT2 = "TOOL_EFFECT2";
    public static string TOOL_ADDIRON = "TOOL_ADDIRON";
}
