using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Delayed calls, run as coroutines on one persistent "[runTimeNode]" object.
    /// </summary>
    public class gdk_runTime : MonoBehaviour
    {
        private static gdk_runTime runner;

        /// <summary>
        /// Runs cb once after delay seconds of scaled time. When bind is given and has been
        /// destroyed by then, cb is skipped. extra is unused.
        /// </summary>
        public static void setTimeOut(Action cb, float delay, GameObject bind = null, object extra = null)
        {
            if (runner == null)
            {
                GameObject node = new GameObject("[runTimeNode]");
                DontDestroyOnLoad(node);
                runner = node.AddComponent<gdk_runTime>();
            }
            runner.StartCoroutine(wait(cb, delay, bind));
        }

        private static IEnumerator wait(Action cb, float delay, GameObject bind)
        {
            yield return new WaitForSeconds(delay);
            if (ReferenceEquals(bind, null) || bind)
            {
                cb();
            }
        }
    }
}
