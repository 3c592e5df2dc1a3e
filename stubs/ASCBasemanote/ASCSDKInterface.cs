// Stand-in for the ASCBasemanote Android ad SDK: it prints what it is asked and answers at once; every video succeeds.
using System.Collections.Generic;
using UnityEngine;

namespace ASCBasemanote
{
    public enum CallBackStatus { succ, fail }

    public class ASCSDKInterface
    {
        public static ASCSDKInterface Instance = new ASCSDKInterface();

        public delegate void VideoHandler(CallBackStatus status);

        public VideoHandler OnVideoCallBack;

        /// <summary>
        /// Whether the SDK offers its own exit flow (IsSupportExit); off unless a test's own call sets it.
        /// </summary>
        public bool supportExit = false;

        /// <summary>
        /// Every call the game made, by name ("Init", "SDKExit", ...).
        /// </summary>
        public List<string> calls = new List<string>();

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
            return supportExit;
        }

        public void SDKExit()
        {
            Print("SDKExit");
        }

        void Print(string msg)
        {
            calls.Add(msg.Split(' ')[0]);
            Debug.Log("[ad sdk] " + msg);
        }
    }
}
