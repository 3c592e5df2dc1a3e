/*
 * Decides whether a requested ad actually plays, then forwards it to GameManager.PlayAdvert; it
 * also builds the banner layout request. PlayAD gates most IDs by a starting level, by level-entry
 * counts kept by OnEnterGame, by a minimum gap in seconds, and by rotating the type after repeats.
 * Five Advans IDs bypass all of this. PlayBanner sizes a centered banner from realSize and
 * scaleIos, which GetRealSize and GetScale fill from SDKManager, so those two should run first.
 */
using Assets.Scripts.GDK;
using ASCBasemanote;
using ASCBasemanote.ManageType;
using ASCBasemanote.ManageType.IAction;
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdvansBoxMoudle : gdk_base_Imodule
{

    private string lastAdType = "";                //上次添加的广告类型
    private DateTime lastplaytime;				  //上次添加广告的时间
    private DateTime lastXPplaytime;               //上次添加广告的时间
    private int enterLevelTimes = 0;                //进关卡的次数
    private int playAdTimes = 0;                    //点击  同种广告的连续次数


    /// <summary>
    /// Every early exit invokes cbBack, so callers carry on as if the ad had finished. failBack
    /// runs only when PlayAdvert reports an error or a cancel.
    /// </summary>
    public void PlayAD(string ID, string type, Action cbBack, Action failBack)
    {
		
        if (!GameManager.IsOpenAd())
        { 
			cbBack?.Invoke();
			return;
		}
        // These five IDs skip every check below, GameData.closeAD included, and keep their type
        // unchanged.
        if (ID != Advans.YULANADDBALL && ID != Advans.STOREPLAY && ID != Advans.SHOPPLAY && ID != Advans.FUHUOGAME &&
            ID != Advans.SIGNDOUBLE)
        {
            if (GameData.closeAD)
            {
                cbBack?.Invoke();
                return;
            }

            if (GameData.selectIndex < GameManager.getStartLevel()) { cbBack?.Invoke();return; }

            // From getAllStartLevel on, the interval comes from getJianGe2; below it, from
            // getJianGe1. An ad passes only when enterLevelTimes is a nonzero multiple of the
            // interval, so with an interval of 3 it plays on entries 3 and 6 and is skipped on 0,
            // 1, 2, 4 and 5.
            if (GameData.selectIndex >= GameManager.getAllStartLevel()) //新手引导完后的
            {
                if(enterLevelTimes % GameManager.getJianGe2() != 0 || enterLevelTimes == 0) { cbBack?.Invoke(); return; }
            }
            else
            {
                if (enterLevelTimes % GameManager.getJianGe1() != 0 || enterLevelTimes == 0 ) { cbBack?.Invoke(); return; }
            }


            DateTime time = DateTime.Now; //保存一个时间出来
            // Compares the seconds since the last play, across midnight too; lastXPplaytime starts at
            // DateTime's minimum, so the first call plays. For example, with a limit of 10, a last
            // play at 23:59:58 skips a call at 00:00:05 and allows one at 00:00:09. The time is
            // recorded before the ad actually plays.
            if ((time - lastXPplaytime).TotalSeconds <= GameManager.getJiangeTime())
            {
                gdk_game_manager.log("10s内不播插屏");
                cbBack?.Invoke(); return;
            }
            else
            {
                lastXPplaytime = time;
            }

            // playAdTimes counts consecutive repeats of one type: requests of type 4, 4, 4 give
            // counts 0, 1, 2, and the third is swapped for whatever getOtherAdType returns.
            if (lastAdType == type)
            {
                playAdTimes++;
            }
            else
            {
                playAdTimes = 0;
            }


            if (playAdTimes >= 2)
            {
                type = GameManager.getOtherAdType(type);
            }

            // Storing the swapped type means a following request of the original type resets the
            // count to 0, unless getOtherAdType returned that same type.
            lastAdType = type;
        }

        // Completion maps to cbBack, and both error and cancel map to failBack. The last argument,
        // empty here, is where PlayBanner passes its layout JSON.
        GameManager.PlayAdvert(ID, type, () =>
        {
            gdk_game_manager.log("视频完成");
            cbBack?.Invoke();
        }, () =>
        {
            gdk_game_manager.log("广告遇到其它类型错误失败");
            failBack?.Invoke();
        }, () =>
        {
            gdk_game_manager.log("视频取消");
            failBack?.Invoke();
        }, "");

    }


    public string getOtherType(string curType)
    {
        if (curType == "8") { return curType; }

        if (curType == "4") { return curType; }

        if (curType == "2") { return curType; }

        return curType;
    }

    public void OnEnterGame()
    {
        enterLevelTimes++;
    }

    UnityEngine.Vector2 realSize = UnityEngine.Vector2.zero;
    public void PlayBanner()
    {
        if (GameManager.IsOpenAd())
        {
            if (GameData.closeAD)
            {
                return;
            }
            SimpleJson.JsonObject adInfo = new SimpleJson.JsonObject();
            AdSize adsize = new AdSize();
            adInfo.Add("rect", adsize);

            adInfo.Add("fitMode",2);

            adInfo.Add("designWidth", 720);
            adInfo.Add("designHeight", 1280);


            // scaleIos is 0 only when GetScale has not run, in which case the banner uses a scale
            // of 2.
            if (scaleIos == 0)
            {
                gdk_game_manager.log(">>> hehe >>>");
                scaleIos = 2;
            }
            // adsize is already in adInfo and is only serialized later, so these changes are
            // included. For example, width 1080 with scale 2 gives a 640-wide banner at x = 540 -
            // 320 = 220.
            adsize.width = 320 * scaleIos;
            adsize.height = 50 * scaleIos;
            adsize.x = realSize.x / 2f - adsize.width / 2f;

            adInfo.Add("realWidth", realSize.x);
            adInfo.Add("realHeight", realSize.y);
            adInfo.Add("extra", new SimpleJson.JsonObject());

            string jsonStr = SimpleJson.SimpleJson.SerializeObject(adInfo);
            GameManager.PlayAdvert(Advans.GAMEBANNER, "1", () =>
             {
             }, () =>
             {
                 gdk_game_manager.log("广告遇到其它类型错误失败");
             }, () =>
             {
                 gdk_game_manager.log("视频取消");

             }, jsonStr);
        }
    }


    public void HideBanner()
    {

        if (GameManager.IsOpenAd())
        {
            if (GameData.closeAD)
            {
                return;
            }

            SDKManager.RemoveAdvert(Advans.GAMEBANNER, null);

        }
    }

    /// <summary>
    /// Expects the design size to print as width x height, for example 720x1280, giving realSize
    /// (720, 1280). Any other number of parts leaves realSize unchanged, and a non-numeric part
    /// makes Convert.ToInt32 throw FormatException.
    /// </summary>
    public void GetRealSize()
    {
        var cellArr = SDKManager.GetDesignSize().ToString().Split('x');
        gdk_game_manager.log("cellArr " + cellArr);
        if (cellArr.Length == 2)
        {
            gdk_game_manager.log("cell 1" + cellArr[0]);
            gdk_game_manager.log("cell 2" + cellArr[1]);
            int all_with = Convert.ToInt32(cellArr[0]);
            int all_height = Convert.ToInt32(cellArr[1]);

            realSize = new UnityEngine.Vector2(all_with, all_height);
        }
    }
    /// <summary>
    /// Zero means not yet read. GetScale sets 1 for an empty SDK answer, otherwise the JSON scale
    /// field, so {"scale":3} gives 3.
    /// </summary>
    private int scaleIos = 0;
    public void GetScale()
    {
        var scale = SDKManager.GetScale();
        if (scale == "")
        {
            scaleIos = 1;
        }
        else
        {
            var jsonResult = (SimpleJson.JsonObject)SimpleJson.SimpleJson.DeserializeObject(scale);

            scaleIos = Convert.ToInt32(jsonResult["scale"]);

            gdk_game_manager.log(">>>>scale " + scaleIos);
        }
    }
}
