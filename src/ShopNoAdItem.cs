/*
 * Binds a one-time purchase shop entry. The button plays a click and runs the caller's callback,
 * and OnUIUpdate shows "Purchased" with the button disabled once ShopPanelModule reports the
 * purchase; otherwise it shows the price.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

/*
        免广告
*/
public class ShopNoAdItem : gdk_base_layer
{

    public RectTransform btn;
    public Text MoneyText;


    private GameShopModel myGiftInfo;


    public void OnData(GameShopModel gameShopModel, System.Action callback)
    {
        myGiftInfo = gameShopModel;
        // The model must be stored before OnUIUpdate, which reads its dollar price when the entry
        // is not yet bought.
        OnUIUpdate();

        // AddListener appends, so repeated OnData calls stack callbacks on one click.
        btn.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            gdk_game_manager.PlaySound(AudioID.click);
            callback();
        });
    }
    public void OnUIUpdate()
    {
        if ((ModuleManger.Module<ShopPanelModule>()).GetBuyNoAd())
        {
            MoneyText.text = "Purchased";
            btn.GetComponent<Button>().interactable = false;
        }
        else
        {
            btn.GetComponent<Button>().interactable = true;
            MoneyText.text = "$" + myGiftInfo.dollar; ;
        }
    }
}
