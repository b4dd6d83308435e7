/// <summary>
/// Menu entry laid out with fixed icon, title and description offsets at unit text scale, which
/// reports a fixed 180 by 198 size when expanded and 180 by 180 when collapsed, and gives its
/// description the character background texture.
/// </summary>
public sealed class CharacterMenuEntry : MenuEntry
{
	public CharacterMenuEntry(PlatformBase.DynamicMenuManager menuManager, string description, string text, PlatformBase.MenuAction secondaryAction, PlatformBase.MenuAction primaryAction) : base(menuManager, text, description, primaryAction, secondaryAction)
	{
		SetIconPosition(new Microsoft.Xna.Framework.Vector2(25f, 33f));
		SetTitlePosition(new Microsoft.Xna.Framework.Vector2(165f, 3f));
		SetDescriptionPosition(new Microsoft.Xna.Framework.Vector2(50f, 27f));
		SetTextScale(1f);
	}
	private static int entryWidth = 180;
	private static int entryHeight = 198;
	private static int textWidth = 180;
	private static int textHeight = 180;
	public override Base.IObjectDescription GetGenericDescription()
	{
		// The cast assumes the base description is a UiResources; only its background texture is
		// replaced before it is returned.
		UiResources @struct = (UiResources)base.GetGenericDescription();
		@struct.BackgroundTexture = TreasureHunt.GameplayScreen.ms_frontEndBackTextureCharacter;
		return @struct;
	}

	public override int GetExpandedWidth()
	{
		return CharacterMenuEntry.entryWidth;
	}

	public override int GetExpandedHeight()
	{
		return CharacterMenuEntry.entryHeight;
	}

	public override int GetCollapsedWidth()
	{
		return CharacterMenuEntry.textWidth;
	}

	public override int GetCollapsedHeight()
	{
		return CharacterMenuEntry.textHeight;
	}
}
