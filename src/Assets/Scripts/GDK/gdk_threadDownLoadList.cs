/*
 * Shares out a list of URLs among five worker threads per call. Each thread keeps taking the next
 * URL under a lock on the shared list and passes it to itemStartCallBack, until the list is empty.
 * DownLoad returns as soon as the threads have started, and the callback runs on those worker
 * threads, not on Unity's main thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;


namespace Assets.Scripts.GDK
{
    // 分线程下载管理器
    public class gdk_threadDownLoadList
    {
        /// <summary>
        /// Threads started per DownLoad call; with fewer URLs than this, the extra threads find the
        /// list empty and return at once.
        /// </summary>
        private int threadLen = 5;
        private static gdk_threadDownLoadList _instance;
        /// <summary>
        /// Created on first read; the setter lets another instance replace it.
        /// </summary>
        public static gdk_threadDownLoadList Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new gdk_threadDownLoadList();
                }
                return _instance;
            }
            set
            {
                _instance = value;
            }
        }
        public void DownLoad(List<string> _URLlist, Action<string> itemStartCallBack)
        {
            // The threads take from and remove items in the list returned by gdk_utils.copyList,
            // not in _URLlist itself.
            List<string> URLlist = gdk_utils.copyList(_URLlist);
            Thread[] threadObj = new Thread[threadLen];

            for (int i = 0; i < threadLen; i++)
            {
                Thread thread = threadObj[i];
                ThreadStart threadstat = delegate
                {
                    if (checkedAll(URLlist))
                    {
                        return; // ends the thread: Thread.Abort throws on .NET
                    }
                    else while (!checkedAll(URLlist)) // each thread takes URLs until the list is empty
                    {
                        // Each pass takes one URL here and one more if any remain.
                        DownLoadFun(URLlist, itemStartCallBack, (end) =>
                        {
                            // end is true when URLs remained after the first take, so a second one
                            // is taken in the same pass.
                            if (end)
                            {
                                DownLoadFun(URLlist, itemStartCallBack, (end1) =>
                                {
                                });
                            }
                        });
                    }
                };
                thread = new Thread(threadstat);
                // Thread names carry the loop index, from 0 to 4.
                thread.Name = string.Format("线程{0}:", i);
                thread.Start();
            }

        }
        /// <summary>
        /// Takes the first URL and removes it, so URLs go out in list order; the list must not be
        /// empty, which DownLoadFun checks under the lock.
        /// </summary>
        private string nextURL(List<string> URLlist)
        {
            string URL = URLlist[0];
            URLlist.RemoveAt(0);
            return URL;
        }
        private bool checkedAll(List<string> URLlist)
        {
            return URLlist.Count == 0;
        }
        private void DownLoadFun(List<string> URLlist, Action<string> itemStartCallBack, Action<Boolean> DownLoadCallback)
        {
            string URL = null;
            lock (URLlist) // the threads of a call take from this list at the same time
            {
                // The emptiness check and the take happen under one lock, so two threads cannot
                // both see the last URL and both take it.
                if (!checkedAll(URLlist)) URL = nextURL(URLlist);
            }
            // URL stays null when other threads emptied the list first, and then the callback is
            // skipped.
            if (URL != null)
            {
                DownLoadAction(URL, itemStartCallBack);
            }
            // Reports whether URLs remain after this take: with [a, b], a is taken and true is
            // passed, leaving [b].
            DownLoadCallback(!checkedAll(URLlist));
        }
        /// <summary>
        /// Only passes the URL to the caller's callback; any actual download is done by that
        /// callback.
        /// </summary>
        private void DownLoadAction(string URL, Action<string> itemStartCallBack)
        {
            itemStartCallBack(URL);
        }
    }
}
