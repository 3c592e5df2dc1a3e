// Stand-in for UnityEngine yield instructions (Coroutine, WaitForSeconds, WaitForFixedUpdate) and WWW (local files, done at once).
using System;
using System.Collections;
using System.IO;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitFor;    // what the last yield returned
        internal float resumeAt;    // WaitForSeconds: Time.time to resume at
        internal bool done;
        internal int frame, fixedFrame;   // when it last ran
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // Reads a local file ("file://" prefix or a plain path) in the constructor.
    public class WWW
    {
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            try { text = File.ReadAllText(path); }
            catch (Exception e) { error = e.Message; text = ""; }
        }
        public bool isDone { get { return true; } }
        public string error { get; }
        public string text { get; }
        public Texture2D texture { get { return new Texture2D { name = "www" }; } }
    }
}
