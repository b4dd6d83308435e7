/*
 * When the hero touches a portal, this trigger opens a shared menu for the given item and hero.
 * The constructor passes the base class a delegate that keeps both. Choosing the one menu entry
 * runs OpenPortal.
 */
using System;
using System.CodeDom.Compiler;
using System.Security.Principal;
using System.Security.Permissions;
using PlatformBase;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

public sealed class PortalTrigger : HeroContactTrigger
{
	private sealed class PortalMenuContext
	{
		public IDescriptible item;

		public TreasureHero hero;

		public void Execute()
		{
			GameServices.GetDynamicMenuManager().AddMenu(PortalTrigger.portalMenu, item, hero);
		}
	}

	private static MenuEntry portalMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), "移动传送门", null, PortalTrigger.OpenPortal, null);

	public PortalTrigger(IDescriptible item, TreasureHero hero) : base(hero, new PortalMenuContext { item = item, hero = hero }.Execute)
	{
	}

	/// <summary>
	/// OpenPortal opens a teleport map screen for the current level's bank manager and the
	/// controlling player. The cast throws unless that manager is a CaveBankManager.
	/// </summary>
	public static void OpenPortal(System.Nullable<PlayerIndex> a_controllingPlayer, IDescriptible a_objectOfInterest, PlatformBase.HeroBase a_player)
	{
		TreasureHero hero = (TreasureHero)a_player;
		CaveBankManager a_bankManager = (CaveBankManager)hero.CurrentLevel().CurrentBankManager;
		GameAudio.Instance.PlaySoundEffect(57);
		GameServices.GetDynamicMenuManager().ScreenManager.AddScreen(new TeleportMapScreen(a_controllingPlayer, a_bankManager, hero, true), a_controllingPlayer);
	}
}
