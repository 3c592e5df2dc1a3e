/*
 * A serializable record of a start and end int and a float odds.
 */
using System;
[Serializable]
public class AdSwitchModel 
{

    public int start;
	public int end;
	public float odds;

}
