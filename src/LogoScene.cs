/*
 * Boot scene that fills a loading bar, then prepares shared data and pools before loading the
 * start scene. OnStart creates an AdsManager object and initializes the SDK only when none exists,
 * disables multi-touch and runs a one second tween. When the tween completes, it starts
 * PoolPlayer, loads the game config, days, skin and shop data through LogoSceneModule into
 * GameManager, preloads pooled prefabs through EnemyPool, and then loads SceneID.START.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogoScene : gdk_base_scene
{
    public Scrollbar scrollbar;
    public override void OnStart()
    {
        // The name lookup stops a second AdsManager from being created, and the SDK from being
        // initialized again, when this scene runs more than once.
        if (GameObject.Find("AdsManager") == null)
        {
            GameObject Go = new GameObject("AdsManager");
            Go.AddComponent<AdsManager>();
            SDKManager.Init(() => { });
        }
        Input.multiTouchEnabled = false;
        scrollbar.size = 0;
        // Integer tween from 1 to 99 over one second; dividing by 100 gives bar sizes from 0.01 to
        // 0.99.
        DOTween.To(() => 1, (x) =>
        {
            scrollbar.size = x / 100f;
        }, 99, 1).OnComplete(() =>
        {
            PoolPlayer.Instance.OnStart();
            Debug.Log("完成!");
            loadAPPJson();
            loadGameConfigJson();

            loadDaysJson();
            loadPiFuJson();
            loadGameShopJson();

            Debug.Log("完成! 2");

            // Prefabs are preloaded after PoolPlayer.Instance.OnStart has run, and each pool
            // request passes PoolPlayer.Instance.GetObj().
            loadprefabs();

            SceneManager.LoadScene(SceneID.START);
        });
    }
    private void loadprefabs()
    {
        loadPreRes(20, "sanjiao_suikuai01", "Prefabs/effect/sanjiao_suikuai01");
        loadPreRes(20, "sanjiao_suikuai01", "Prefabs/effect/sanjiao_suikuai02");
        loadPreRes(20, "sanjiao_suikuai01", "Prefabs/effect/sanjiao_suikuai03");
        loadPreRes(20, "sanjiao_suikuai01", "Prefabs/effect/sanjiao_suikuai04");
        loadPreRes(20, "sanjiao_suikuai01", "Prefabs/effect/zhadanbaozha");
        loadPreRes(100, "sanjiao_suikuai01", "Prefabs/effect/fangkuai");

        loadPreRes(150, "Prefabs/Type1/type_1_0", "Prefabs/Type1/type_1_0");
        loadPreRes(20, "Prefabs/Type1/type_1_1", "Prefabs/Type1/type_1_1");
        loadPreRes(20, "Prefabs/Type1/type_1_2", "Prefabs/Type1/type_1_2");
        loadPreRes(20, "Prefabs/Type1/type_1_3", "Prefabs/Type1/type_1_3");
        loadPreRes(20, "Prefabs/Type1/type_1_4", "Prefabs/Type1/type_1_4");
        loadPreRes(20, "Prefabs/Type1/type_1_4", "Prefabs/Type1/type_1_4");
        loadPreRes(20, "Prefabs/Type1/type_1_4", "Prefabs/Type1/type_1_4");
        loadPreRes(15, "Prefabs/Type2/type_2_0", "Prefabs/Type2/type_2_0");
    }

    /// <summary>
    /// Passes the count, key and resource path, together with PoolPlayer.Instance.GetObj(), to
    /// EnemyPool.CreateObj.
    /// </summary>
    private void loadPreRes(int num, string filename, string pathName)
    {
        EnemyPool.GetInstance().CreateObj(num, filename, pathName, PoolPlayer.Instance.GetObj());
    }

    private void loadAPPJson()
    {
    }

    private void loadDaysJson()
    {
        DaysListModel daysModel = GDK.ModuleManger.Module<LogoSceneModule>().loadDaysJson();
        // Both day lists from the model are handed to GameManager together.
        GameManager.setDaysModelArray(daysModel.list, daysModel.list2);
    }
    private void loadPiFuJson()
    {
        BallListModel pmModel = GDK.ModuleManger.Module<LogoSceneModule>().loadPiFuJson();
        GameManager.setPifuModelArray(pmModel.ballArray);
    }

    private void loadGameShopJson()
    {
        GameShopListModel _gameShopModel = GDK.ModuleManger.Module<LogoSceneModule>().loadGameShopJson();
        // Shop items and gift entries both come from the same shop model.
        GameManager.setGameShopModelArray(_gameShopModel.list);

        GameManager.setGameGiftModelArray(_gameShopModel.giftList);
    }
    private void loadGameConfigJson()
    {
        GameConfigModel _gameConfigModel = GDK.ModuleManger.Module<LogoSceneModule>().loadGameConfigJson();
        Debug.Log("gameConfig_________" + _gameConfigModel);
        GameManager.setGameConfig(_gameConfigModel);
    }
}
