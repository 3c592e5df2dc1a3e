/*
 * Wraps ASCSDKInterface for interstitial and video ads and handles the back key, acting only when
 * running on Android. The SDK is initialised in Awake.
 */
using Assets.Scripts.GDK;
using ASCBasemanote;
using UnityEngine;
using UnityEngine.Networking;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake. The object survives scene loads, so this one instance can be
    /// reached from anywhere.
    /// </summary>
    public static AdsManager Instance;

    bool IsTiming = false;  //默认计时器开关关的
    float CountDown = 0;    //倒计时时间的

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        if (Application.platform == RuntimePlatform.Android)
        {
            ASCSDKInterface.Instance.Init();
        }
    }


    public void ShowInter()
    {
        Debug.Log("ShowInter:插屏");
        if (Application.platform == RuntimePlatform.Android)
        {
            if (ASCSDKInterface.Instance.GetIntersFlag())
            {
                ASCSDKInterface.Instance.ShowInters();
            }

        }
    }

    public delegate void VideoCallBack(bool status);

    /// <summary>
    /// Each call replaces the SDK's single video callback, so only the latest caller hears the
    /// result. When no video is ready, a toast shows and callBack is not invoked. Off Android,
    /// nothing is invoked at all.
    /// </summary>
    public void ShowVideo(VideoCallBack callBack = null)
    {
        Debug.Log("ShowVideo:视频");
        if (Application.platform == RuntimePlatform.Android)
        {
            ASCSDKInterface.Instance.OnVideoCallBack = null;
            ASCSDKInterface.Instance.OnVideoCallBack = (status) =>
            {
                if (status == ASCBasemanote.CallBackStatus.succ)
                {
                    Debug.Log("视频播放成功");
                    callBack?.Invoke(true);
                }
                else
                {
                    Debug.Log("视频播放失败");
                    callBack?.Invoke(false);
                }
            };
            if (ASCSDKInterface.Instance.GetVideoFlag())
            {
                ASCSDKInterface.Instance.ShowVideo();
            }
            else
            {
                ASCSDKInterface.Instance.ShowToast("暂无广告");
            }
        }
    }

    /// <summary>
    /// Two Escape releases within 2 seconds quit. For example, a press at 10.0 sets CountDown to
    /// 10.0 and a second press at 11.5 quits, while a second press at 12.5 first resets the timer
    /// and counts as a new first press.
    /// </summary>
    void ExitDetection()
    {
        if (IsTiming && Time.time - CountDown > 2)
        {
            CountDown = 0;  //直接归零
            IsTiming = false;
        }
        if (Input.GetKeyUp(KeyCode.Escape))
        {

            if (CountDown == 0)//第一次按
            {
                CountDown = Time.time; //当前的值
                IsTiming = true;  //打开计时器
            }
            else
            {
                Application.Quit();
            }

        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (ASCSDKInterface.Instance.IsSupportExit())
                {
                    ASCSDKInterface.Instance.SDKExit();
                }
                else
                {
                    ExitDetection();
                }
            }

        }
    }
}
