/*
 * Shared identifiers for the native platform bridge. platActionID numbers the action codes passed
 * to IGamePlat.DoAction, alongside event codes. PaySceneID tags purchases by the screen they start
 * from, and CallBackStatus reports success or failure. IGamePlat is the contract a platform
 * implementation fulfils: registering a listener by object name, initialising from a config,
 * login, payment, and a generic action call that returns a string. Every member has an explicit
 * value, so inserting new members never shifts existing numbers.
 */
using UnityEngine;
using Assets.Scripts.GDK;
using LitJson;
using SimpleJson;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Zero means success, which is also the default value of the enum type.
/// </summary>
public enum CallBackStatus
{
    SUCCEED = 0,
    FAILURE = 1
}

namespace SDK.Scripts.Plat
{
    /// <summary>
    /// Action and event codes share one enum, and several values collide. eventGameVersion and
    /// actionCopyToClipboard are both 1, actionPersistentDataPath and eventPlatWebData are both
    /// 103, and the video actions and events both span 1000 to 1005. C# allows this, but colliding
    /// members compare equal, cannot appear as separate case labels in one switch, and ToString may
    /// return either name.
    /// </summary>
    public enum platActionID
    {
        /// <summary>
        /// Codes up to 0x4e are written in hex; later blocks switch to decimal.
        /// </summary>
        actionCopyToClipboard = 0x1,
        actionShowUrl = 0x2,
        actionShockPhone = 0x3,
        actionShowToast = 0x4,
        actionCommunity = 0x5,
        actionExitGame = 0x6,
        actionGetTime = 0x7,
        actionGetDate = 0x8,
        actionGetVersionName = 0x9,
        actionGetImei = 0xa,
        actionGetChannelId = 0xb,
        actionOpenBrowsers = 0xc,
        actionConnectStatus = 0xd,
        actionUpdate = 0xe,
        actionNotifyPay = 0xf,
        actionMoreGame = 0x10,
        actionAboutGame = 0x11,
        actionMusicEnable = 0x12,
        actionBindMobile = 0x13,
        actionMobileOS = 0x14,
        actionMobileResolution = 0x15,
        actionWifiStatus = 0x16,
        actionMobClickAgent = 0x17,
        actionBuyWithDlg = 0x18,
        actionGetGameType = 0x19,
        actionGetResPath = 0x1a,
        actionGetLoginInfo = 0x1b,
        actionExistMoreGame = 0x1c,
        actionWebView = 0x1d,
        actionSlideMenu = 0x1e,
        actionGetCoin = 0x1f,
        actionBrokenProtecked = 0x20,
        actionGameReport = 0x21,

        actionPopWebView = 0x22,
        actionBuyDirect = 0x23,
        actionLangugang = 0x24,
        actionGetNetwork = 0x25,
        actionGetCarrier = 0x26,
        actionSetLoginSuccess = 0x27,
        actionGetGameVer = 0x28,
        actionDataReport = 0x29,
        actionPayByOrders = 0x2A,
        actionGetUsableBills = 0x2B,
        actionCallPhon = 0x2c,
        actionSendMsg = 0x2d,
        actionGetDownPath = 0x2e,
        actionSwitchMainAc = 0x2f,
        actionCanclePayByOrders = 0x30,
        actionIsDrawerLocked = 0x31,
        actionCanThirdPartyPay = 0x32,
        actionBuyWithThirdParty = 0x33,
        actionOPEN_CAMERA = 0x34,
        actionCLEAN_WEBHEAD = 0x35,
        actionGET_HEADPTAH = 0x36,
        actionGET_NewPlayerOption = 0x37,
        actionGET_ALIPAY = 0x38,
        actionDefined_Head = 0x39,
        actionGet_WebItemCommomUrl = 0x3a,
        actionGet_WebCommomUrlStr = 0x3b,
        actionQueryGameFrindsInfo = 0x3c,
        actionSendToQQGameFriends = 0x3d,
        actionSendToWXGameFriedns = 0x3e,
        actionSendToQQ = 0x3f,
        actionSendToWX = 0x40,
        actionSendToQQWithPhoto = 0x41,
        actionSendToWXWithPhoto = 0x42,
        actionLoginBySDKName = 0x43,

        actionGarvoRaMoreGame = 0x45,
        actionReportGameData = 0x46,
        actionExitGameCallBack = 0x47,

        actionGameShare = 0x4e,
        /// <summary>
        /// Decimal from here: 85 to 88 follow 0x4e, which is 78.
        /// </summary>
        actionShopThirPay = 85,
        actionShopItenThirPay = 86,        //新通道需求

        actionThirdPayBySpecial = 87,
        actionNewLoginByYSDK = 88,
        /// <summary>
        /// Declared out of numeric order: 100 comes after 103 and 104, which equal eventPlatWebData
        /// and eventPlatPCBH.
        /// </summary>
        actionPersistentDataPath = 103,
        actionBlockSize = 104,
        actionQueryPhoneType = 100,        //客户端做处理的

        /// <summary>
        /// 0x74 and 0x75 are 116 and 117, so actionLoginYunWa shares 116 with eventPlatCoinChange.
        /// </summary>
        actionLoginYunWa = 0x74,     //新的方法
        actionLogoutYunWa = 0x75,      //新的方法

        actionRealName = 125,   //实名认证

        actionBuiltGame = 120,
        action_SetGameId = 127,         // set game id
        action_SetGameVersion = 128,    // set game version
        action_CreateAdvert = 135,
        action_ShowAdvert = 136,
        action_RemoveAdvert = 143,
        /// <summary>
        /// 0x9d is 157, which falls between action_RemoveAdvert (143) and action_GetAdvertType
        /// (159).
        /// </summary>
        atction_GetDesignSize = 0x9d,
        action_GetAdvertType = 159,
        /// <summary>
        /// The video actions run from 1000 to 1005, the same numbers the video events below use.
        /// </summary>
        actionViedoBase = 1000,
        actionLoginViedo = 1001,        // 登录视频聊天室
        actionOpenOtherViedo = 1002,    // 打开对方视频
        actionOpenSelfViedo = 1003,     // 打开自己视频
        actionSearchUserlist = 1004,    // 查找用户名
        actionLogoutViedo = 1005,       // 退出聊天室


        //data for event
        eventTimeoutDialog = 0x000,       //超时或者无法连接服务器

        eventGameVersion = 0x001,     //游戏版本更新
        eventMinSDKVersion = 0x0002,    //SDK版本更新


        /// <summary>
        /// Platform events run from 101 upward; 120 coincides with actionBuiltGame.
        /// </summary>
        eventPlatLabel = 101,
        eventPlatData = 102,
        eventPlatWebData = 103,
        eventPlatPCBH = 104,            //pc版本专用
        eventPlatPersonalized = 105,
        eventPlayUsableBills = 106,
        eventPlayGET_GAME_COINS = 107,    // 请求Coins的平台ID
        eventPICTURE_STORAGE_PATH = 108,    // 自定义头像
        eventDEVICE_TOKEN = 109,    // GCM
        eventSHOW_PLAYING_USER_INFO = 110,
        eventLogoutByYSDK = 112,
        eventYunWaBuy = 115,         //云娲计费点发生变化
        eventPlatCoinChange = 116,
        eventPlatRelationNotify = 120,
        eventPlatShareNotify = 121,
        eventPlatPayStart = 122,

        eventPlatRealName = 142,     //实名认证

        /// <summary>
        /// Declared after 142 but valued 131; declaration order has no effect on the numbers.
        /// </summary>
        eventPlatLoginByYSDK = 131,   //应用宝返回登陆信息

        event_CreateAdvert = 145, // 创建广告返回
        event_ShowAdvert = 146, // 显示广告返回
        event_ScreenShape = 166,

        eventViedoBase = 1000,
        eventViedoState = 1001,     // 视频聊天状态
        eventViedoLoginState = 1002,     // 视频聊天室登录状态
        eventViedoNotice = 1003,     // 视频聊天通知回调
        eventViedoSearchBack = 1004,     // 查找用户的回调
        eventViedoTouch = 1005,     // 收到视频聊天室消息

    }

    /// <summary>
    /// Pay scene IDs are grouped under base values: 100000 overall, 200000 hall, 210000 daily task
    /// and Bohnanze, 250000 protect view, 300000 in game, 350000 and 360000 standalone, 400000 shop
    /// and 500000 personal info. Each scene is its base plus a small index.
    /// </summary>
    public enum PaySceneID
    {
        paySceneIDBase = 100000,
        paySceneIDHallBase = 200000,
        paySceneIDenter = 200001,
        paySceneIDprotectVip = 200002,
        paySceneIDBuyCoins = 200003,
        paySceneIDVipRenew = 200004,
        paySceneIDBuyVip = 200005,
        paySceneIDMoneyTree = 200006,
        paySceneIDFirstPay = 200007,
        paySceneIDPromotionGift = 200008,
        paySceneIDprotectBuy = 200009,
        paySceneIDNomoneyKicked = 200010,
        paySceneIDUnlock = 200011,
        paySceneIDExitGame = 200012,
        paySceneIDContinueBuyVip = 200013,
        paySceneIDPushHigh = 200014,
        paySceneIDPushSale = 200015,
        paySceneIDExchangeBuyvip = 200016,
        paySceneIDTreeBuyvip = 200017,
        paySceneIDTreeVipRenew = 200018,
        paySceneIDTreeBuy = 200019,
        paySceneIDHallBuyVip = 200020,
        paySceneIDCheapPackeg = 200021,
        paySeceneIDLuckyPackeg = 200022,
        paySeceneIDByAliPay = 200024,
        paySeceneIDBySupremacy = 200025,
        paySceneIDBySkill = 200026,
        paySceneIDByfForgeGoad = 200027,
        paySceneIDByShop = 200028,
        paySceneIDByMiniGame = 200029,
        paySceneIDprotectFirstPayBuy = 200030,
        paySceneIDByLuckyGoldBox = 200031,
        paySceneIDByBigPrize = 200033,
        paySceneIDByLuckyBag = 200034,
        paySceneIDByContinuePay = 200035,
        paySceneIDByInvestmentPlan = 200036,
        paySceneIDByMessageNot = 200037,
        paySceneIDByDailyRace = 200038,
        paySceneIDByVipBaoxiang = 200039,
        paySceneIDByLuckyEgg = 200040,
        paySceneIDByGunPanelSkillGun = 200041,
        paySceneIDByPayForUnLcokGun = 200042,

        /// <summary>
        /// paySceneIDDailyTaskBase and paySceneIDBohnanzeBase share 210000, so the two names stand
        /// for the same value.
        /// </summary>
        paySceneIDDailyTaskBase = 210000,
        paySceneIDBohnanzeBase = 210000,
        paySceneIDBohnanzeSeedNormal = 210001,
        paySceneIDBohnanzeSeedSilver = 210002,
        paySceneIDBohnanzeSeedGold = 210003,

        /// <summary>
        /// 0x3D090 is 250000, so these seven IDs run from 250000 to 250006, in the same
        /// base-plus-index scheme as the decimal blocks.
        /// </summary>
        paySceneIDProtectView = 0x3D090,
        paySceneIDProtectViewBuyVip = 0x3D091,
        paySceneIDProtectPromotionGift = 0x3D092,
        paySceneIDProtectViewBuy5Coins = 0x3D093,
        paySceneIDProtectViewBuy10Coins = 0x3D094,
        paySceneIDProtectViewBuy20Coins = 0x3D095,
        paySceneIDExitProtectViewBuyVip = 0x3D096,

        paySceneIDGameBase = 300000,
        paySceneIDnewGift = 300001,
        paySceneIDsceretGift = 300002,
        paySceneIDMorecoins = 300003,
        paySceneIDGiveup = 300004,
        paySceneIDHighpayMorecoins = 300005,
        paySceneIDCommonPlaycount = 300006,
        paySceneIDCommonHDupBanker = 300007,
        paySceneIDCommonSlotPay = 300008,
        paySceneIDCommonYunwaPay = 300009,
        paySceneIDCommonHdYunwaPay = 300010,
        paySceneIDCommonNoDiamod = 300011,
        paySceneIDCommonBanker = 300012,
        paySceneIDVipGift = 300013,
        paySceneIDGamePromotionGift = 300014,
        paySceneIDCommonAddPlus = 300015,
        paySceneIDPockerRecord = 300016,
        paySceneIDGameBuyVip = 300017,
        paySceneIDGameVipRenew = 300018,
        paySceneIDGamePay1jiao = 300019,
        paySceneIDGameRecommGoods = 300020,
        paySceneIDGameRed = 300021,
        paySceneIDGameUnLockGun = 300022,
        paySceneIDGameSkill = 300023,
        paySeceneIDGameSupremacy = 300026,
        paySceneIDLuckyGoldBoxInGame = 300027,
        paySceneIDLuckyBagInGame = 300028,
        paySceneIDSkillGun = 300029,
        paySceneIDBuyVipGun = 300030,

        //单机版
        paySceneIDAloneBase = 350000,
        paySceneIDAloneBuyCoins = 350001,
        paySceneIDAloneGoodPocker = 350002,
        paySceneIDAloneShop = 350003,

        //单机版大厅
        paySceneIDAloneHallBase = 360000,
        paySceneIDAloneUnclock = 360001,

        paySceneIDShopBase = 400000,
        paySceneIDShop = 400001,
        paySceneIDBuyUseCoins = 400002,
        paySceneIDBuildInShop = 400004,
        paySceneIDInGameShop = 400005,

        //个人信息界面
        paySceneIDSelfinofBase = 500000,
        paySceneIDSelfInfoPay = 500001,
    }

    /// <summary>
    /// DoAction takes an action code and an optional string argument, empty by default, and returns
    /// a string result.
    /// </summary>
    public interface IGamePlat
    {
        void RegisterListing(string objectName);
        void Init(SDKPlatCfg gameCfg);
        void Login(bool isGuest);
        /// <summary>
        /// Payment details arrive as a single string, as does DoAction's argument; the format is
        /// left to the implementation.
        /// </summary>
        void Pay(string payInfo);
        string DoAction(platActionID id, string str = "");
    };
}
