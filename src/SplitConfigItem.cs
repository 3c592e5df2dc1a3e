/// <summary>
/// Plain record of an ID with a description and an English description.
/// </summary>
public class SplitConfigItem
{
	public int ID;

	public string des;

	public string enDes;
}
