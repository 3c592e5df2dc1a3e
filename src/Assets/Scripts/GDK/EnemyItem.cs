/*
 * Declares an empty subclass of gdk_base_layer with no members.
 */
using UnityEngine;
using GDK;
using UnityEngine.UI;
namespace Assets.Scripts.GDK
{
	public class EnemyItem : gdk_base_layer
	{
	}
}
