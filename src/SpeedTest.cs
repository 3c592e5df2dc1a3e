/*
 * Debug panel for ball speeds: it shows BallBoxModule's current speed and return speed, and on
 * close writes back whatever text parses as an integer.
 */
using UnityEngine.UI;
using Assets.Scripts.GDK;
using GDK;
public class SpeedTest : gdk_base_panel
{
	public InputField ballspeed;

	public InputField backspeed;

	public override void OnStart()
	{
		this.ballspeed.text = ModuleManger.Module<BallBoxModule>().getBallSpeed().ToString();
		this.backspeed.text = ModuleManger.Module<BallBoxModule>().getBallBackSpeed().ToString();
	}

	public void OnCloseClick()
	{
		// Text that is not a whole number, such as an empty field or "1.5", keeps the current
		// value instead of failing.
		int ballSpeed = int.TryParse(this.ballspeed.text, out int speed) ? speed : ModuleManger.Module<BallBoxModule>().getBallSpeed();
		int ballBackSpeed = int.TryParse(this.backspeed.text, out int backSpeed) ? backSpeed : ModuleManger.Module<BallBoxModule>().getBallBackSpeed();
		ModuleManger.Module<BallBoxModule>().setBallSpeed(ballSpeed);
		ModuleManger.Module<BallBoxModule>().setBallBackSpeed(ballBackSpeed);
		this.close();
	}
}
