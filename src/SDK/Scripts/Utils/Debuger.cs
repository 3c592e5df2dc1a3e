/*
 * Filters log messages against one global severity threshold and passes each message that gets
 * through to debugerEvent subscribers, along with a tag naming the log method. Nothing is printed
 * here, and when no one subscribes every message is dropped.
 */
using SDK.Scripts.Utils;
using UnityEngine;

namespace SDK.Scripts.Utils
{
    public class Debuger
    {
        public delegate void DebugerDelegate(string methonName, object msg);

        public static event DebugerDelegate debugerEvent;

        /// <summary>
        /// Values run from most to least severe, so error &lt; warning &lt; info &lt; debug; each
        /// log method passes when its level is at or below mLogType.
        /// </summary>
        public enum LogType
        {
            error,
            warning,
            info,
            debug
        }

        /// <summary>
        /// The default threshold is info, so LogDebug is filtered out until
        /// SetLogType(LogType.debug) is called.
        /// </summary>
        private static LogType mLogType = LogType.info;

        /// <summary>
        /// 调试使用的自定义日志系统类型
        /// </summary>
        /// <param name="type">LogTypeDebug</param>
        public static void SetLogType(LogType type)
        {
            mLogType = type;
        }

        public static void LogDebug(object msg)
        {
            // An exception thrown by a subscriber is swallowed here, so logging never throws to
            // its caller.
            Common.SafeCall(() =>
            {
                if (mLogType >= LogType.debug && debugerEvent != null)
                {
                    debugerEvent("logDebug", msg);
                }
            });
        }

        public static void Log(object msg)
        {
            Common.SafeCall(() =>
            {
                if (mLogType >= LogType.info && debugerEvent != null)
                {
                    debugerEvent("log", msg);
                }
            });
        }

        public static void LogWarning(object msg)
        {
            Common.SafeCall(() =>
            {
                if (mLogType >= LogType.warning && debugerEvent != null)
                {
                    debugerEvent("logWarning", msg);
                }
            });
        }

        public static void LogError(object msg)
        {
            Common.SafeCall(() =>
            {
                if (mLogType >= LogType.error && debugerEvent != null)
                {
                    debugerEvent("logError", msg);
                }
            });
        }
    }
}
