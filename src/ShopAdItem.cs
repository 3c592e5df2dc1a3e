/*
 * Binds the shop entry for the free ad box. Its button plays a click; for shopID 900 it shows an
 * advert whose completion adds the entry's coin amount, increments GameData.dayLookAd and
 * refreshes the button, and any other ID runs the caller's callback. OnUIUpdate disables the
 * button and shows "next day" once ShopPanelModule reports 5 or more ad views.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

/*
        免费广告宝箱
*/
public class ShopAdItem : gdk_base_layer
{

    public RectTransform btn;
    public Text MoneyText;
    public GameObject adBtnBG;


    private GameShopModel myGiftInfo;


    public void OnData(GameShopModel gameShopModel, System.Action callback)
    {
        myGiftInfo = gameShopModel;
        OnUIUpdate();

        // AddListener appends, so binding the same item twice makes one click run the handler
        // twice.
        btn.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            gdk_game_manager.PlaySound(AudioID.click);
            if (gameShopModel.shopID == 900)
            {
                GameManager.PlayAdvert(Advans.SHOPPLAY, "4", () =>
                {
                    gdk_game_manager.log("视频完成", 2);

                    // The reward and counter update happen only in the completion callback; the
                    // error and cancel callbacks just log.
                    GameManager.addCoin(gameShopModel.coin);

                    GameData.dayLookAd += 1;
                    OnUIUpdate();

                }, () =>
                {
                    gdk_game_manager.log("广告遇到其它类型错误失败", 2);
                }, () =>
                {
                    gdk_game_manager.log("视频取消", 2);
                });
            }
            else
            {
                callback();
            }
        });
    }
    public void OnUIUpdate()
    {
        // A count of 4 keeps the button enabled; 5 hides adBtnBG and blocks further clicks.
        if ((ModuleManger.Module<ShopPanelModule>()).GetLookAdCount() >= 5)
        {
            MoneyText.text = "next day";
            adBtnBG.SetActive(false);
            btn.GetComponent<Button>().interactable = false;
        }
        else
        {
            btn.GetComponent<Button>().interactable = true;
            adBtnBG.SetActive(true);
            MoneyText.text = "";
        }
    }
}
