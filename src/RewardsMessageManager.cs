/*
 * A reward manager that starts with no reward items, a message background texture and half-scale
 * font before running the base initializer, and saves progression after a processed reward.
 */
using Base;
using BaseDataTypes;
using PlatformBase;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using TreasureHunt;

public sealed class RewardsMessageManager : BaseRewardsManager
{
	public RewardsMessageManager()
	{
	}

	public override void Initialize(ScreenManager a_screenManager, ContentManager a_content)
	{
		ms_rewardsArray		= new BaseRewardItem[0];
		m_msgBackground		= a_content.Load<Texture2D>("textures/frontend/flopwardMsgBackground");
		m_fontScale			= 0.5f;

		base.Initialize(a_screenManager, a_content);
	}

	protected void OnRewardProcessed(int a_timer)
	{
		// Saving happens only when ProcessReward returns true.
		if (ProcessReward(a_timer))
		{
			SaveStorage.SaveProgression();
		}
	}
}
