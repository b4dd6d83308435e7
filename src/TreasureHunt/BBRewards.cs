/*
 * Holds reward state as pairs of a BoolClass flag and an IntClass code, the two variable types the
 * RewardItemEnumCode constructor takes. Every field is created at construction, so none starts out
 * null.
 */
using Base;
using BaseDataTypes;

namespace TreasureHunt
{
	public class BBRewards
	{
		/// <summary>
		/// Each reward is a BoolClass flag paired with an IntClass code of the same name plus a
		/// "Code" suffix.
		/// </summary>
		public BoolClass LeroyJenkins		= new BoolClass();
		public IntClass  LeroyJenkinsCode	= new IntClass();
		
		/// <summary>
		/// Four flags, then their four codes, listed in the same order.
		/// </summary>
		public BoolClass GetRich1000000		= new BoolClass();
		public BoolClass GetRichMetal250000	= new BoolClass();
		public BoolClass GetRichGem500000	= new BoolClass();
		public BoolClass GetRichWeapon250000	= new BoolClass();
		public IntClass  GetRich100000Code		= new IntClass();
		public IntClass  GetRichMetal30000Code	= new IntClass();
		public IntClass  GetRichGem20000Code	= new IntClass();
		public IntClass  GetRichWeapon10000Code = new IntClass();

		/// <summary>
		/// Five flags, then their five codes, listed in the same order.
		/// </summary>
		public BoolClass Kill2000Enemies			= new BoolClass();
		public BoolClass Kill500EnemiesPistol		= new BoolClass();
		public BoolClass Kill500EnemiesShotgun		= new BoolClass();
		public BoolClass Kill500EnemiesMachinegun	= new BoolClass();
		public BoolClass Kill500EnemiesBazooka		= new BoolClass();
		public IntClass  Kill500EnemiesCode				= new IntClass();
		public IntClass  Kill100EnemiesPistolCode		= new IntClass();
		public IntClass  Kill100EnemiesShotgunCode		= new IntClass();
		public IntClass  Kill100EnemiesMachinegunCode	= new IntClass();
		public IntClass  Kill100EnemiesBazookaCode		= new IntClass();

		/// <summary>
		/// From here on, each flag is directly followed by its code.
		/// </summary>
		public BoolClass Everywhere		= new BoolClass();
		public IntClass  EverywhereCode	= new IntClass();
		public BoolClass CreeperHat		= new BoolClass();
		public IntClass  CreeperHatCode	= new IntClass();
		
		public BoolClass LuckyExplorer		= new BoolClass();
		public IntClass  LuckyExplorerCode	= new IntClass();
		public BoolClass PistolSniper		= new BoolClass();
		public IntClass  PistolSniperCode	= new IntClass();
		public BoolClass EyeOfTheTiger		= new BoolClass();
		public IntClass  EyeOfTheTigerCode	= new IntClass();
		public BoolClass TreasureHunter		= new BoolClass();
		public IntClass  TreasureHunterCode	= new IntClass();
		
		public BoolClass High		= new BoolClass();
		public IntClass  HighCode	= new IntClass();

		/// <summary>
		/// Separate pairs for the Normal, Hardcore and Ironman endings.
		/// </summary>
		public BoolClass EndNormal		= new BoolClass();
		public IntClass  EndNormalCode	= new IntClass();

		public BoolClass EndHardcore		= new BoolClass();
		public IntClass  EndHardcoreCode	= new IntClass();

		public BoolClass EndIronman		= new BoolClass();
		public IntClass  EndIronmanCode	= new IntClass();
	}
}
