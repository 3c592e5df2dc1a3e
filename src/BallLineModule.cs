using Assets.Scripts.GDK;
using UnityEngine;

public class BallLineModule : gdk_base_Imodule
{
	/// <summary>
	/// 判断线段是否是相交的
	/// </summary>
	/// <param name="segment0Start">Segment0 start.</param>
	/// <param name="segment0End">Segment0 end.</param>
	/// <param name="segment1Start">Segment1 start.</param>
	/// <param name="segment1End">Segment1 end.</param>
	public static bool IsSegmentIntersectionWithSegment(ref Vector2 segment0Start, ref Vector2 segment0End, ref Vector2 segment1Start, ref Vector2 segment1End)
	{
		// Segment i is p_i + t*v_i with t in [0,1]; det1 is the cross product of the directions
		// and is zero when they are parallel.
		var p0 = segment0Start;
		var v0 = segment0End - segment0Start;

		var p1 = segment1Start;
		var v1 = segment1End - segment1Start;

		var dp10 = p1 - p0;
		var det1 = v0.x * v1.y - v0.y * v1.x;
		var det2 = dp10.x * v0.y - dp10.y * v0.x;
		if (IsApproximately(det1, 0))
		{
			// Parallel with det2 zero means collinear: they meet where segment 1, projected on
			// segment 0's direction, overlaps segment 0.
			if (IsApproximately(det2, 0))
			{
				//检查两个方向象量是否一样
				var d0 = dp10.x * v0.x + dp10.y * v0.y;
				var d1 = d0 + v1.x * v0.x + v1.y * v0.y;
				var len = v0.x * v0.x + v0.y * v0.y;
				return (d0 >= 0 || d1 >= 0) && (d0 <= len || d1 <= len);
			}

			return false;
		}

		var det3 = dp10.x * v1.y - dp10.y * v1.x;
		var det4 = det2;
		// Example: (0,0)-(2,0) against (1,-1)-(1,1) gives det1 = 4, det2 = det3 = 2, so t1 = t2 =
		// 0.5, a hit.
		var t1 = det3 / det1;
		var t2 = det4 / det1;
		//检查在某个方向上是否相交
		return (0 <= t1 && t1 <= 1 && 0 <= t2 && t2 <= 1);
	}

	public static bool IsApproximately(double a, double b)
	{
		// Tolerance 0 makes this an exact comparison.
		return BallLineModule.IsApproximately(a, b, 0);
	}

	public static bool IsApproximately(double a, double b, double dvalue)
	{
		double diff = a - b;
		return diff >= 0 - dvalue && diff <= dvalue;
	}
}
