/// <summary>
/// Menu input mapping in which each action is true on a fresh press of a rebindable key from
/// KeyBindings.Keys, a fixed keyboard key or gamepad buttons. All presses are checked through the
/// base class for the given controlling player.
/// </summary>
public sealed class MenuInputState : Base.InputState
{
	private GameScreenManager screenManager;
	public MenuInputState(GameScreenManager manager)
	{
		this.screenManager = manager;
	}
	private bool IsHelpScreenOnTop()
	{
		Base.GameScreen gameScreen = this.screenManager.GetScreens()[this.screenManager.GetLastScreensIndex()];
		return gameScreen is HelpScreen;
	}
	public override bool IsMenuSelect(Microsoft.Xna.Framework.PlayerIndex? controllingPlayer, out Microsoft.Xna.Framework.PlayerIndex playerIndex)
	{
		// The checks short-circuit, so playerIndex comes from the first input found pressed; when
		// none is pressed, it holds whatever the final Start check wrote. Select accepts binding
		// slot 5, Enter, A or Start.
		return base.IsNewKeyPress(KeyBindings.Keys[5], controllingPlayer, out playerIndex) || base.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Enter, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.A, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.Start, controllingPlayer, out playerIndex);
	}
	public override bool IsMenuUp(Microsoft.Xna.Framework.PlayerIndex? controllingPlayer)
	{
		Microsoft.Xna.Framework.PlayerIndex playerIndex;
		// Up accepts binding slot 0, the Up arrow, D-pad up or either thumbstick pushed up; the
		// player index that is found is discarded.
		return base.IsNewKeyPress(KeyBindings.Keys[0], controllingPlayer, out playerIndex) || base.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Up, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.DPadUp, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickUp, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickUp, controllingPlayer, out playerIndex);
	}
	public override bool IsMenuDown(Microsoft.Xna.Framework.PlayerIndex? controllingPlayer)
	{
		Microsoft.Xna.Framework.PlayerIndex playerIndex;
		// Down uses binding slot 1 together with the matching arrow key, D-pad and thumbstick
		// inputs.
		return base.IsNewKeyPress(KeyBindings.Keys[1], controllingPlayer, out playerIndex) || base.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Down, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.DPadDown, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickDown, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickDown, controllingPlayer, out playerIndex);
	}
	public override bool IsMenuLeft(Microsoft.Xna.Framework.PlayerIndex? controllingPlayer)
	{
		Microsoft.Xna.Framework.PlayerIndex playerIndex;
		// Left uses binding slot 2 together with the matching arrow key, D-pad and thumbstick
		// inputs.
		return base.IsNewKeyPress(KeyBindings.Keys[2], controllingPlayer, out playerIndex) || base.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Left, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.DPadLeft, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickLeft, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickLeft, controllingPlayer, out playerIndex);
	}
	public override bool IsMenuRight(Microsoft.Xna.Framework.PlayerIndex? controllingPlayer)
	{
		Microsoft.Xna.Framework.PlayerIndex playerIndex;
		// Right uses binding slot 3 together with the matching arrow key, D-pad and thumbstick
		// inputs.
		return base.IsNewKeyPress(KeyBindings.Keys[3], controllingPlayer, out playerIndex) || base.IsNewKeyPress(Microsoft.Xna.Framework.Input.Keys.Right, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.DPadRight, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.LeftThumbstickRight, controllingPlayer, out playerIndex) || base.IsNewButtonPress(Microsoft.Xna.Framework.Input.Buttons.RightThumbstickRight, controllingPlayer, out playerIndex);
	}
}
