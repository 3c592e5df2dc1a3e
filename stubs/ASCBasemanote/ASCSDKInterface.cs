// Stand-in for the ASCBasemanote Android ad SDK: it prints what it is asked and answers at once; every video succeeds.
using UnityEngine;

namespace ASCBasemanote
{
    public enum CallBackStatus { succ, fail }

    public class ASCSDKInterface
    {
        public static ASCSDKInterface Instance = new ASCSDKInterface();

        public delegate void VideoHandler(CallBackStatus status);

        public VideoHandler OnVideoCallBack;

        bool inited;

        public void Init()
        {
            Print("Init");
            inited = true;
        }

        public bool GetIntersFlag()
        {
            return inited;
        }

        public bool GetVideoFlag()
        {
            return inited;
        }

        public void ShowInters()
        {
            Print("ShowInters");
        }

        public void ShowVideo()
        {
            Print("ShowVideo");
            OnVideoCallBack?.Invoke(CallBackStatus.succ);
        }

        public void ShowToast(string msg)
        {
            Print("ShowToast " + msg);
        }

        public bool IsSupportExit()
        {
            return false;
        }

        public void SDKExit()
        {
            Print("SDKExit");
        }

        static void Print(string msg)
        {
            Debug.Log("[ad sdk] " + msg);
        }
    }
}
