/*
 * Contact trigger whose action opens the shared refill menu for the shower and hero, then adds
 * energy scaled down by difficulty.
 */
using Base;
using TreasureHunt;
using Microsoft.Xna.Framework;
using PlatformBase;
using Microsoft.Xna.Framework.Graphics;

public sealed partial class EnergyShowerTrigger : HeroContactTrigger
{
	/// <summary>
	/// A single static menu is reused by every trigger instance.
	/// </summary>
	private static MenuEntry refillMenu = new MenuEntry(GameServices.GetDynamicMenuManager(), null, null, null, null);

	public EnergyShowerTrigger(IDescriptible source, TreasureHero hero) : base(hero, new EnergyRefillAction { Source = source, Hero = hero }.Apply)
	{
	}

	private sealed class EnergyRefillAction
	{
		public IDescriptible Source;
		public TreasureHero Hero;

		public void Apply()
		{
			GameServices.GetDynamicMenuManager().AddMenu(EnergyShowerTrigger.refillMenu, Source, Hero);
			TreasureHero hero = Hero;
			// Dividing by Difficulty()+1 shrinks the refill on higher difficulties and keeps
			// difficulty zero from dividing by zero.
			hero.SetEnergy(hero.Energy() + Hero.MaxEnergy() * GameTuning.ShakeDecay / (Hero.Difficulty() + 1));
			if (Hero.Energy() < Hero.MaxEnergy())
			{
				// The sound plays only while energy is still below maximum after the refill.
				GameAudio.Instance.PlaySoundEffect(64);
			}
		}
	}
}
