/*
 * Shows GameData.stars in a label, refreshing it on start and on every UPDATA_STAR event.
 */
using Assets.Scripts.GDK;
using UnityEngine.UI;
public class StarBox : gdk_base_UI
{
	public Text text;

	public override void OnLoad()
	{
		gdk_game_manager.AddEventListener<int>(EventID.UPDATA_STAR, new Callback<int>(this.showScore));
	}

	public override void UnLoad()
	{
		gdk_game_manager.RemoveEventListener<int>(EventID.UPDATA_STAR, new Callback<int>(this.showScore));
	}

	public override void OnStart()
	{
		this.showScore(0);
	}

	/// <summary>
	/// The event's argument is ignored because the label always reads GameData.stars, so OnStart
	/// can pass 0.
	/// </summary>
	private void showScore(int stars)
	{
		this.text.text = GameData.stars.ToString();
	}
}
