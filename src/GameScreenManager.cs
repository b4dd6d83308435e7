/// <summary>
/// Screen manager that gives menus a MenuInputState and refuses network session creation while no
/// screen is open or a GameplayScreen is on top.
/// </summary>
public sealed class GameScreenManager : Base.ScreenManager
{
	public GameScreenManager(Microsoft.Xna.Framework.Game game) : base(game)
	{
	}
	public override Base.InputState CreateInputState()
	{
		return new MenuInputState(this);
	}
	public override bool NetworkSessionCreationIsAllowed()
	{
		return base.screens.Count > 0 && base.screens[base.screens.Count - 1].GetType() != typeof(TreasureHunt.GameplayScreen);
	}
	public override void Draw(Microsoft.Xna.Framework.GameTime gameTime)
	{
		base.Draw(gameTime);
	}
}
