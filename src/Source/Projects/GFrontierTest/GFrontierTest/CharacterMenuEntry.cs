public sealed class CharacterMenuEntry : MenuEntry
{
	public CharacterMenuEntry(PlatformBase.DynamicMenuManager menuManager, string description, string text, PlatformBase.MenuAction secondaryAction, PlatformBase.MenuAction primaryAction) : base(menuManager, text, description, primaryAction, secondaryAction)
	{
		method_10(new Microsoft.Xna.Framework.Vector2(25f, 33f));
		method_6(new Microsoft.Xna.Framework.Vector2(165f, 3f));
		method_8(new Microsoft.Xna.Framework.Vector2(50f, 27f));
		method_12(1f);
	}
	private static int entryWidth = 180;
	private static int entryHeight = 198;
	private static int textWidth = 180;
	private static int textHeight = 180;
	public override Base.IObjectDescription CreateDescription()
	{
		UiResources @struct = (UiResources)base.CreateDescription();
		@struct.texture2D_0 = TreasureHunt.GameplayScreen.ms_frontEndBackTextureCharacter;
		return @struct;
	}

	public override int GetWidth()
	{
		return CharacterMenuEntry.entryWidth;
	}

	public override int GetHeight()
	{
		return CharacterMenuEntry.entryHeight;
	}

	public override int GetTextWidth()
	{
		return CharacterMenuEntry.textWidth;
	}

	public override int GetTextHeight()
	{
		return CharacterMenuEntry.textHeight;
	}
}
