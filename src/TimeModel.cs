/// <summary>
/// Local time parts as unpadded strings.
/// </summary>
public class TimeModel
{
    public string Year;
    public string Month;
    public string DayOfWeek;
    public string DayOfYear;
    public string Hour;
    public string Minute;
    public string Second;
}
