/// <summary>
/// Holds a banner rectangle that defaults to 320 by 50 at the origin.
/// </summary>
public class AdSize
{
	
	public float x;
	public float y;
	public float width;
	public float height;

	public AdSize (){
		x = 0;
		y = 0;
		width = 320;
		height = 50;
	}
}
