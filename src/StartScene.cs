/*
 * Sets up the entry scene: it optionally adds a debug button, queries AdvansBoxMoudle sizes, then
 * runs the daily login check. checkSignDay compares the stored last-login stamp with today. From
 * that it resets the daily ad count and decides whether the weekly gift can be bought again, then
 * stores the new stamp.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using System;
public class StartScene : gdk_base_scene
{
	public override void OnStart()
	{
		Debug.Log("StartScene OnStart!");
		if (GameData.gameConfig.isDebug)
		{
			Transform debugBtn = Utils.addDebugBtn(delegate
			{
				gdk_game_manager.showDebug(DebugID.GAME_DEBUG);
			});
			debugBtn.SetParent(base.gameObject.transform, true);
		}
		Debug.Log("StartScene 完成!");
		ModuleManger.Module<AdvansBoxMoudle>().GetRealSize();
		ModuleManger.Module<AdvansBoxMoudle>().GetScale();
		Debug.Log("StartScene 完成!1");
		this.checkSignDay();
	}
	public void checkSignDay()
	{
		// A stamp of 0 means none has been saved yet, so the weekly gift is reset and the first
		// stamp is recorded.
		if (GameData.dayFirstLogin == 0)
		{
			GameData.dayFirstLogin = (int)this.ConvertDateTimeToLong(DateTime.Now);
			GameData.buyWeekGift = false;
			gdk_game_manager.log("首次重置周礼包");
		}
		else
		{
			DateTime dateTime = this.ConvertLongToDateTime(GameData.dayFirstLogin);
			// The first start of a new day gives the shop's ad chest its daily views again.
			if (dateTime.Date != DateTime.Now.Date) GameData.dayLookAd = 0;
			if (dateTime.Date == DateTime.Now.Date)
			{
				gdk_game_manager.log("当天不重置周礼包");
			}
			else if ((DateTime.Now.Date - dateTime.Date).Days >= 7)
			{
				GameData.buyWeekGift = false;
				gdk_game_manager.log("大于7天重置周礼包");
			}
			else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
			{
				GameData.buyWeekGift = false;
				gdk_game_manager.log("SUNDAY重置周礼包");
			}
			else if ((int)(DateTime.Now.DayOfWeek - dateTime.DayOfWeek) < 0)
			{
				GameData.buyWeekGift = false;
				gdk_game_manager.log("下周重置周礼包");
			}
			else
			{
				gdk_game_manager.log("不重置周礼包");
			}
			GameData.dayFirstLogin = (int)this.ConvertDateTimeToLong(DateTime.Now);
			gdk_game_manager.log("GameData.dayFirstLogin:" + GameData.dayFirstLogin);
		}
	}

	/// <summary>
	/// Appending seven zeros turns seconds into 100-nanosecond ticks; for example, 5 becomes
	/// 50000000 ticks, which is five seconds. These ticks are added to the same local epoch that
	/// ConvertDateTimeToLong uses.
	/// </summary>
	private System.DateTime ConvertLongToDateTime(long timeStamp)
	{
		DateTime dateTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		long num = long.Parse(timeStamp + "0000000");
		TimeSpan timeSpan = new TimeSpan(num);
		return dateTime.Add(timeSpan);
	}

	private long ConvertDateTimeToLong(DateTime time)
	{
		// Seconds are truncated, so a round trip through both converters returns the time only to
		// the whole second.
		DateTime dateTime = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		TimeSpan timeSpan = time - dateTime;
		return (long)timeSpan.TotalSeconds;
	}
}
