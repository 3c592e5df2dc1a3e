/*
 * Static helpers for a Unity game: curve and waypoint builders, Unix timestamps and MD5 strings,
 * transform search and child removal, factories for bare UI Text, Image, Button and plane objects,
 * camera view size, and DOTween fades over a CanvasGroup. getMovePath derives four control points
 * and passes them to BesselPath, using getMagnitude2D for the size of the dip. Random and
 * getRandomPos2D share one System.Random field. FideIn and FideOut each go through a worker that
 * adds a CanvasGroup if needed before tweening. The first namespace block declares Callback
 * delegate shapes that take zero, one or two arguments.
 */
using UnityEngine;
using System.Text;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;


using DG.Tweening;

namespace Assets.Scripts.GDK
{
    public delegate void Callback();
    public delegate void Callback<T>(T arg1);
    public delegate void Callback<T, T2>(T arg1, T2 arg2);
}

namespace Assets.Scripts.GDK
{
    public class gdk_utils
    {
        /// <summary>
        /// One generator is shared by Random and getRandomPos2D and seeded once when the class is
        /// first used, so calls made in quick succession draw from one sequence rather than
        /// re-seeding.
        /// </summary>
        private static System.Random random = new System.Random();

        /// <summary>
        /// Samples a cubic Bezier curve by De Casteljau's construction at t = i/100: three lerps
        /// between neighbouring control points, two between those results, then one final lerp. For
        /// i = 50 this gives 0.125*p1 + 0.375*p2 + 0.375*p3 + 0.125*p4.
        /// </summary>
        public static List<Vector3> BesselPath(Vector3 _pos1, Vector3 _pos2, Vector3 _pos3, Vector3 _pos4)
        {
            var points = new List<Vector3>();
            for (int i = 0; i < 200; i++)
            {
                Vector3 s1 = Vector3.Lerp(_pos1, _pos2, i / 100f);
                Vector3 s2 = Vector3.Lerp(_pos2, _pos3, i / 100f);
                Vector3 s3 = Vector3.Lerp(_pos3, _pos4, i / 100f);
                Vector3 q1 = Vector3.Lerp(s1, s2, i / 100f);
                Vector3 q2 = Vector3.Lerp(s2, s3, i / 100f);
                Vector3 b = Vector3.Lerp(q1, q2, i / 100f);
                points.Add(b);
            }
            return points;
        }

        /// <summary>
        /// Returns three waypoints: the start, a bent middle point and the end. The middle point is
        /// the midpoint shifted by resolution on x and y, while z stays the plain midpoint. For
        /// example, (0,0,0) to (10,0,0) with the default of 10 gives (15,10,0).
        /// </summary>
        public static List<Vector3> ToPathList(Vector3 startPos, Vector3 endPos, float resolution = 10)
        {
            List<Vector3> path_list = new List<Vector3>();
            path_list.Add(startPos);
            path_list.Add(new Vector3((startPos.x + endPos.x) / 2 + resolution, (startPos.y + endPos.y) / 2 + resolution, (startPos.z + endPos.z) / 2));
            path_list.Add(endPos);
            return path_list;
        }

        /// <summary>
        /// Seconds or milliseconds since the Unix epoch in UTC. Convert.ToInt64 rounds the double
        /// to the nearest whole number, with halves going to even, instead of truncating, so 1.6 s
        /// reads as 2.
        /// </summary>
        public static long GetTimeStamp(bool isMS = false)
        {
            System.TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            if (isMS)
            {
                return Convert.ToInt64(ts.TotalMilliseconds);
            }
            else
            {
                return Convert.ToInt64(ts.TotalSeconds);
            }

        }
        // 字符串转MD5
        public static string GetMD5(string strToEncrypt)
        {
            // The UTF-8 bytes are hashed, and each of the 16 digest bytes becomes two lowercase
            // hex digits. PadLeft restores the leading zero that Convert.ToString drops, so 0x0a
            // becomes "a" and is padded to "0a". Sixteen bytes always give 32 characters, so the
            // final PadLeft changes nothing. A null input throws from GetBytes.
            byte[] buffer = Encoding.UTF8.GetBytes(strToEncrypt);
            byte[] data = MD5.Create().ComputeHash(buffer);
            string Result = string.Empty;
            for (int i = 0; i < data.Length; i++)
            {
                Result = Result + Convert.ToString(data[i], 16).PadLeft(2, '0');
            }
            return Result.PadLeft(32, '0');
        }

        /// <summary>
        /// Shallow copy: the new list holds the same element references as the source. A null list
        /// throws when ForEach is called on it.
        /// </summary>
        public static List<T> copyList<T>(List<T> list)
        {
            List<T> _list = new List<T>();
            list.ForEach(i =>
            {
                _list.Add(i);
            });
            return _list;
        }

        /// <summary>
        /// Object.Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
        /// stable while the loop runs and every child is reached. The children remain in the
        /// hierarchy until then.
        /// </summary>
        public static void removeAllChildren(Transform transform)
        {
            int count = transform.childCount;
            for (int i = 0; i < count; i++)
            {
                UnityEngine.Object.Destroy(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Depth-first search by name. Transform.Find first checks the direct children (or a
        /// slash-separated path), then each child's subtree in order. Returns the first match, or
        /// null if there is none.
        /// </summary>
        public static Transform FindChild(Transform trans, string goName)
        {
            Transform child = trans.Find(goName);
            if (child != null)
                return child;

            Transform go = null;
            for (int i = 0; i < trans.childCount; i++)
            {
                child = trans.GetChild(i);
                go = FindChild(child, goName);
                if (go != null)
                    return go;
            }
            return null;
        }

        /**
	 * 创建文字
	 * */
        public static Text NewText()
        {

            // Builds an unparented UI Text, which renders only once it is placed under a Canvas.
            // The ContentSizeFitter below resizes the RectTransform to the text's preferred size,
            // and that overrides the 100x100 sizeDelta.
            GameObject gameObject = new GameObject("Text");
            gameObject.name = "Text";

            //添加 外层 rect
            RectTransform re = gameObject.AddComponent<RectTransform>();
            //添加text
            Text text = gameObject.AddComponent<Text>();
            re.sizeDelta = new Vector2(100, 100);//对大小无任何影响"没啥用"
            re.localPosition = Vector3.zero;
            re.localScale = Vector3.one;
            re.anchoredPosition = new Vector2(0, 0);

            //设置text
            text.font = Font.CreateDynamicFontFromOSFont("Arial", 14);
            text.fontStyle = FontStyle.Normal;  //设置字体样式（常规，粗体，斜体）
            text.fontSize = 50;   //文字的大小
            text.lineSpacing = 1f; //行间距
            text.color = Color.red;  //文本颜色        
            text.alignByGeometry = false; //是否使用几何对齐
            text.horizontalOverflow = HorizontalWrapMode.Wrap; //1，水平溢出选项
            text.verticalOverflow = VerticalWrapMode.Truncate; //2,垂直溢出选项
            text.supportRichText = true;    //是否支持Rich Text
            text.resizeTextForBestFit = false;  //是否使用最佳字体
            text.alignment = TextAnchor.UpperCenter;//三中：左，中，右
            text.alignment = TextAnchor.MiddleCenter;

            ContentSizeFitter fitter = gameObject.AddComponent<ContentSizeFitter>();
            fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            return text;
        }
        /// <summary>
        /// Linear scan of the controller's clips using a case-sensitive name comparison; returns
        /// the first match or null. Throws if the Animator has no runtimeAnimatorController.
        /// </summary>
        public static AnimationClip GetAnimationClipByName(string name, Animator animator)
        {
            AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
            foreach (AnimationClip clip in clips)
            {
                if (clip.name.Equals(name))
                {
                    return clip;
                }
            }
            return null;
        }

        /**
         * 创建图片
	 * */
        public static Image NewImage()
        {
            // Unparented 100x100 Image with no sprite, so it draws as a plain white quad once it
            // is placed under a Canvas.
            GameObject gameObject = new GameObject("Image");
            RectTransform re = gameObject.AddComponent<RectTransform>();
            Image image = gameObject.AddComponent<Image>();
            re.sizeDelta = new Vector2(100, 100);
            re.localPosition = Vector3.zero;
            re.localScale = Vector3.one;
            re.anchoredPosition = new Vector2(0, 0);
            return image;
        }

        /**
	     * 创建button
	     * */
        public static RectTransform NewButton(GameObject parent = null)
        {
            // SetParent keeps the world position, but the local position, scale and anchored
            // position set afterwards move the button back to the parent's origin at unit scale.
            GameObject gameObject = new GameObject("Button");
            RectTransform re = gameObject.AddComponent<RectTransform>();
            if (parent)
                re.SetParent(parent.transform, true);
            Image image = gameObject.AddComponent<Image>();
            Button button = gameObject.AddComponent<Button>();
            re.sizeDelta = new Vector2(100, 100);
            re.localPosition = Vector3.zero;
            re.localScale = Vector3.one;
            re.anchoredPosition = new Vector2(0, 0);
            // Alpha 0 hides the Image, but it still serves as the graphic that receives clicks for
            // the Button.
            image.color = new Color(0, 0, 0, 0);//设置透明度
            return re;
        }

        /**
         * 创建平面
	     * */
        public static RectTransform NewPlane(GameObject parent, String name)
        {
            // A Plane primitive gets a RectTransform in place of its Transform. The two inset
            // calls leave zero size and zero offsets. Setting anchorMin to zero and anchorMax to
            // one afterwards then stretches the plane exactly over its parent. A null parent
            // throws.
            RectTransform child = GameObject.CreatePrimitive(PrimitiveType.Plane).AddComponent<RectTransform>();
            child.position = new Vector2(0, 0);
            child.gameObject.name = name;
            child.SetParent(parent.transform);
            child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            child.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);

            child.anchorMin = Vector2.zero;
            child.anchorMax = Vector2.one;
            child.localScale = Vector3.one;
            return child;
        }

        //获取相机大小
        public static Vector2 getSceneSize()
        {
            // Projects the viewport's top-right corner to a distance of |camera z| in front of the
            // camera, then mirrors it through the camera position to get the left and bottom
            // edges, so width = 2*(corner.x - camera.x). With the camera at (0,0,-10) and the
            // corner at (8.9,5,0), the result is (17.8,10). Camera.main is null when no camera is
            // tagged MainCamera.
            Camera camera = Camera.main;
            Vector3 tempVec3 = Camera.main.transform.position;
            Vector3 tempV1 = camera.ViewportToWorldPoint(new Vector3(1, 1, Mathf.Abs(tempVec3.z)));
            //左边
            float x = Camera.main.transform.position.x - (tempV1.x - Camera.main.transform.position.x);
            float x2 = tempV1.x;
            float y2 = tempV1.y;
            //下边
            float y = Camera.main.transform.position.y - (tempV1.y - Camera.main.transform.position.y);
            float width = x2 - x;
            float height = y2 - y;
            return new Vector2(width, height);
        }

        /// <summary>
        /// key is a regular expression, not a literal, and is matched case-insensitively, so
        /// Split("a.b", ".") splits at every character.
        /// </summary>
        public static string[] Split(string cell, string key)
        {
            return Regex.Split(cell, key, RegexOptions.IgnoreCase);
        }


        public static void ForeachDictionary<T>(Dictionary<string, T> dictionary, Action action)
        {
        }


        /**
         *淡入
         */
        public static void FideIn(GameObject gameObject, float time)
        {
            // Passes a no-op so the tween's completion handler always has something to call.
            _FideIn(gameObject, time, () => { });
        }
        /**
         *淡入
         */
        public static void FideIn(GameObject gameObject, float time, Action action)
        {
            _FideIn(gameObject, time, action);
        }

        /// <summary>
        /// Reuses or adds a CanvasGroup, snaps alpha to 0, and tweens it to 1 over time seconds.
        /// The getter always returns 0, so the tween starts from fully transparent. action runs
        /// when the tween completes, and a null action throws at that point. The CanvasGroup fades
        /// every child graphic together.
        /// </summary>
        private static void _FideIn(GameObject gameObject, float time, Action action)
        {
            CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            canvasGroup.alpha = 0;

            DOTween.To(() => 0, x => canvasGroup.alpha = x, 1, time).OnComplete(() => { action(); });
        }

        /**
        * 淡出
        */
        public static void FideOut(GameObject gameObject, float time)
        {
            _FideOut(gameObject, time, () => { });
        }

        public static void FideOut(GameObject gameObject, float time, Action action)
        {
            _FideOut(gameObject, time, action);
        }

        /// <summary>
        /// Mirror of _FideIn: alpha snaps to 1, tweens to 0, and action runs on completion. The
        /// GameObject stays active at alpha 0; only the CanvasGroup changes.
        /// </summary>
        public static void _FideOut(GameObject gameObject, float time, Action action)
        {
            Debug.Log("canvasGroup:");
            Debug.Log(gameObject.name);

            CanvasGroup canvasGroup = gameObject.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
            canvasGroup.alpha = 1;

            DOTween.To(() => 1, x => canvasGroup.alpha = x, 0, time).OnComplete(() => { action(); });
        }

        /// <summary>
        /// The upper bound is exclusive, so Random(1, 6) returns 1 to 5. Equal bounds return
        /// minNum, and a minNum greater than maxNum throws ArgumentOutOfRangeException.
        /// </summary>
        public static int Random(int minNum, int maxNum)
        {
            return random.Next(minNum, maxNum);
        }

        /// <summary>
        /// Snapshot of local time as unpadded strings: March gives Month "3", and DayOfWeek holds
        /// the enum name, such as "Monday".
        /// </summary>
        public static TimeModel getTimeModel()
        {
            TimeModel timeModel = new TimeModel();
            DateTime dt = System.DateTime.Now;
            timeModel.Year = dt.Year.ToString();
            timeModel.Month = dt.Month.ToString();
            timeModel.DayOfWeek = dt.DayOfWeek.ToString();
            timeModel.DayOfYear = dt.DayOfYear.ToString();
            timeModel.Hour = dt.Hour.ToString();
            timeModel.Minute = dt.Minute.ToString();
            timeModel.Second = dt.Second.ToString();
            return timeModel;
        }
        /// <summary>
        /// True when the stored snapshot falls on today's local date, judged by year, month,
        /// weekday and day of year; hour, minute and second are ignored.
        /// </summary>
        public static bool getTimeModelIsCurDay(TimeModel timeModel)
        {
            TimeModel t = getTimeModel();
            return t.Year == timeModel.Year
            && t.Month == timeModel.Month
            && t.Month == timeModel.Month
            && t.DayOfWeek == timeModel.DayOfWeek
            && t.DayOfYear == timeModel.DayOfYear;
        }
        /// <summary>
        /// 在三维空间中获取二维距离
        /// </summary>
        public static float getMagnitude2D(Vector3 pos1, Vector3 pos2)
        {
            // Copies pos1's z into pos2 so the z difference drops out, leaving the distance in the
            // XY plane. For example, (0,0,5) and (3,4,-2) give 5.
            Vector3 pos2D = new Vector3(pos2.x, pos2.y, pos1.z);
            Vector3 pos3D = pos1 - pos2D;
            return pos3D.magnitude;
        }
        /// <summary>
        /// 获取移动过渡路径
        /// </summary>
        public static List<Vector3> getMovePath(Vector3 startPos, Vector3 endPos)
        {
            // speedVec3 points from the end to the start. So _pos2 steps one full x distance away
            // from the target, and _pos3 steps a further 1.5 times that and drops by magnitude/1.5
            // in y, before the curve swings to endPos. For start (0,0,0) and end (4,3,0):
            // speedVec3 is (-4,-3,0), magnitude is 5, _pos2 is (-4,0,0) and _pos3 is
            // (-10,-3.33,0).
            Vector3 speedVec3 = startPos - endPos;
            float magnitude = getMagnitude2D(startPos, endPos);
            var _pos1 = startPos;
            var _pos2 = new Vector3(_pos1.x + speedVec3.x, startPos.y, startPos.z);

            var _pos3 = new Vector3(_pos2.x + speedVec3.x * 1.5f, _pos2.y - magnitude / 1.5f, startPos.z);
            var _pos4 = endPos;
            return BesselPath(_pos1, _pos2, _pos3, _pos4);
        }
        /// <summary>
        /// 获取一个二维范围内的随机距离
        /// </summary>
        public static Vector3 getRandomPos2D(Vector3 pos, int offset)
        {
            // Abs makes a negative offset behave like its positive value. Because Next excludes
            // the upper bound, offset 3 gives x and y in -3..2, and offset 0 leaves the position
            // unchanged.
            offset = Math.Abs(offset);
            int x = Random(-offset, offset);
            int y = Random(-offset, offset);
            return new Vector3(pos.x + x, pos.y + y, pos.z);
        }








    }

}
