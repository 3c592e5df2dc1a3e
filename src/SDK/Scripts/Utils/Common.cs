/*
 * Provides a millisecond clock measured from class initialization, a stack-based lookup of the
 * caller's name, a wrapper that swallows exceptions, and a lock-guarded queue of callbacks. Any
 * thread can queue a callback with ChildThreadCall. Queued callbacks run later, in queue order, on
 * whichever thread calls SendMessageByMainThread, at most five per call. GetFunctionName itself
 * runs inside SafeCall, so its stack frame offsets depend on that wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace SDK.Scripts.Utils
{
    using DG.Tweening;

    using UnityEngine;

    public class Common
    {
        public delegate void SafeFunc();

        public delegate void ThreadFunc();

        /// <summary>
        /// Returns milliseconds since _start, which is set from the local clock when the class is
        /// initialized, so changing the system time shifts the value.
        /// </summary>
        public static Int32 Tick
        {
            get
            {
                return (Int32)(DateTime.Now - _start).TotalMilliseconds;
            }
        }

        public static string GetFunctionName(string con = "")
        {
            StringBuilder name = new StringBuilder();

            // Any failure in the lookup, such as a missing frame, is swallowed here, so the
            // builder stays empty and an empty string is returned.
            Common.SafeCall(
                () =>
                {
                    StackTrace st = new StackTrace();
                    // Frame 0 is this lambda, 1 SafeCall, 2 GetFunctionName and 3 its caller. When
                    // that caller is Common.SafeCall, the whole stack is written instead of a single
                    // method name.
                    StackFrame sf = st.GetFrame(3);
                    MethodBase methodInfo = sf.GetMethod();
                    string str = methodInfo.ReflectedType.Name;
                    if (str.Equals("Common") && methodInfo.Name.Equals("SafeCall"))
                        name.Append("堆栈:").Append(st).Append("------>>").Append(con);
                    else
                        name.Append(str).Append(".").Append(methodInfo.Name).Append("------>>").Append(con);
                });

            return name.ToString();
        }

        private static DateTime _start = DateTime.Now;

        /// <param name="f">处理函数</param>
        /// <param name="fError">异常处理函数</param>
        public static void SafeCall(SafeFunc f, SafeFunc fError = null)
        {
            // Exceptions from f are swallowed, and fError gets no details about them; an exception
            // thrown by fError itself still reaches the caller.
            try
            {
                f?.Invoke();
            }
            catch (Exception)
            {
                fError?.Invoke();
            }
        }

        /// <param name="f">处理函数</param>
        public static void ChildThreadCall(ThreadFunc f)
        {
            lock (threadLock)
            {
                qThreadFunc.Enqueue(f);
            }
        }

        public static void SendMessageByMainThread()
        {
            lock (threadLock)
            {
                Int32 counter = 0;
                // Callbacks run while the lock is held, so other threads calling ChildThreadCall
                // wait until this batch ends; null entries are dequeued and still count toward the
                // five.
                while (qThreadFunc.Count > 0 && counter < 5)
                {
                    counter++;
                    var func = qThreadFunc.Dequeue();
                    func?.Invoke();
                }
            }
        }

        private static readonly object threadLock = new object();

        private static Queue<ThreadFunc> qThreadFunc = new Queue<ThreadFunc>();
    }
}
