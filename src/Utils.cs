using System;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Geometry helpers for the guides and the debug button of the start scene.
/// </summary>
public class Utils
{
    /// <summary>
    /// Angle in degrees of the line from -> to, counter-clockwise from +x. (0,0)->(3,4) gives about
    /// 53.13.
    /// </summary>
    public static float TanAngle(Vector3 from, Vector3 to)
    {
        return (float)(Math.Atan2(to.y - from.y, to.x - from.x) * 180 / Math.PI);
    }

    /// <summary>
    /// {x, y} of the point at angleDeg on a circle of that radius around the origin.
    /// </summary>
    public static double[] hypotenuse(double radius, double angleDeg)
    {
        double rad = angleDeg * Math.PI / 180;
        return new double[] { radius * Math.Cos(rad), radius * Math.Sin(rad) };
    }

    /// <summary>
    /// A "Debug" button in the top-left corner; the caller parents it.
    /// </summary>
    public static Transform addDebugBtn(Action onClick)
    {
        RectTransform btn = gdk_utils.NewButton();
        btn.localPosition = new Vector3(-300, 580, 0);
        btn.GetComponent<Button>().onClick.AddListener(delegate { onClick(); });
        Text text = gdk_utils.NewText();
        text.text = "Debug";
        text.transform.SetParent(btn, false);
        return btn;
    }
}
