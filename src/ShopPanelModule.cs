/*
 * Holds the shop's selected tab page and exposes GameData purchase flags, plus the time elapsed
 * since the first recorded newcomer visit.
 */
using System;
using Assets.Scripts.GDK;
using UnityEngine;
public class ShopPanelModule : gdk_base_Imodule
{
	//值 int 页
	private int choicePage;

	public void SetPage(int ipage)
	{
		this.choicePage = ipage;
	}

	public int GetPage()
	{
		return this.choicePage;
	}

	public int GetLookAdCount()
	{
		return GameData.dayLookAd;
	}

	public bool GetBuyNewerGift()
	{
		return GameData.buyNewerGift;
	}

	public bool GetBuyWeekerGift()
	{
		return GameData.buyWeekGift;
	}

	public bool GetBuyNoAd()
	{
		return GameData.closeAD;
	}

	/// <summary>
	/// When newerEnter is empty, the call stores the current time as JSON and returns about zero.
	/// Later calls deserialize that stored time and return how long ago it was.
	/// </summary>
	public TimeSpan GetNewerTime()
	{
		DateTime now = DateTime.Now;
		if (GameData.newerEnter == string.Empty)
		{
			GameData.newerEnter = SimpleJson.SimpleJson.SerializeObject((object)now);
		}
		else
		{
			now = SimpleJson.SimpleJson.DeserializeObject<DateTime>(GameData.newerEnter);
		}
		DateTime now2 = DateTime.Now;
		return now2 - now;
	}
}
