/*
 * Checks the hero's walking, jumping, falling and fall damage by holding keys for counted frames
 * in the start pit and comparing pixel positions, sprite states and energy. StartInThePit starts
 * each test from the same pit. ClimbOntoTheLedge is the fixed key sequence that reaches the ledge
 * five tiles up. CountJumps detects the start of each jump from the vertical speed read right
 * after a Space frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using PlatformBase;
using Treasure_Hunt10;
using Xunit;

// The hero starts in the pit under the home (TileFootprint, the same in every world): walls one tile to his
// left and two to his right, and above him a shaft five tiles high that opens on a ledge to the right. The
// help block over the shaft goes when the start help is opened (HelpMate's menu), done here as it does it.
[Collection("Game")]
public sealed class MovementTests
{
    /// <summary>
    /// A jump is counted only when Speed.Y equals this value exactly, so it has to match the value
    /// the updater sets.
    /// </summary>
    private const float JumpSpeed = -6.46f;

    private readonly GameHarness m_game;

    public MovementTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    private TreasureHero StartInThePit()
    {
        // Unlike MonsterTests, the tutorial is turned on here so the start help exists; the hint
        // layer is hidden only after ten frames have run.
        SaveStorage.TreasureHuntData.Options.IncludesTutorialAtStart = true;
        TreasureHunt.GameplayScreen.ms_displayGardenHelp = TreasureHunt.EHelpMode.Count;
        TreasureHero.CurrentSave = new MenuItemData(new HairStyle(new int[9], 0), "Hero");
        m_game.StartNewGame("movement", TreasureHunt.EDifficulty.Normal);
        m_game.Hold(10);
        TreasureHero hero = m_game.Hero;
        hero.CurrentLevel().HideLayer(TileKind.TutorialHint1);
        return hero;
    }

    private static GravityPositionUpdater Motion(TreasureHero a_hero)
    {
        return (GravityPositionUpdater)a_hero.PositionUpdater;
    }

    private static PossibleStates Sprite(TreasureHero a_hero)
    {
        return ((HeroSpriteAnimator)a_hero.TextureUpdater).GetState();
    }

    // Three jumps up the shaft, each at the top of the last, and a fourth with the right key held onto the ledge.
    private void ClimbOntoTheLedge()
    {
        // Each jump is one frame of Space followed by 13 free frames, 14 frames in all.
        for (int i = 0; i < 3; i++)
        {
            m_game.Hold(1, Keys.Space);
            m_game.Hold(13);
        }
        m_game.Hold(1, Keys.Space, Keys.D);
        m_game.Hold(20, Keys.D);
    }

    [Fact]
    public void HeroWalksBothWaysJumpsOntoTheLedgeFallsBackAndStopsAtTheWalls()
    {
        TreasureHero hero = StartInThePit();
        Point start = hero.WorldPosition;
        Point cell = CaveBankManager.WorldToCell(start);
        Assert.Equal(PossibleStates.Stand, Sprite(hero));

        m_game.Hold(1, Keys.Space);
        m_game.Hold(3);
        // Y grows downward, so three frames after a one-frame hop he is higher than where he
        // started.
        Assert.True(hero.WorldPosition.Y < start.Y);
        Assert.Equal(PossibleStates.InAir, Sprite(hero));
        m_game.Hold(40);
        // Forty frames later he is back at exactly the start position.
        Assert.Equal(start, hero.WorldPosition);

        ClimbOntoTheLedge();
        Assert.Equal(start.Y - 5 * CaveBankManager.roomWidth, hero.WorldPosition.Y);
        // He must be more than half a tile right of his start, which puts him over the ledge.
        Assert.True(hero.WorldPosition.X > start.X + CaveBankManager.roomWidth / 2);

        int ledge = hero.WorldPosition.Y;
        // Walks left with A until Y changes or 40 frames have passed.
        for (int i = 0; i < 40 && hero.WorldPosition.Y == ledge; i++)
        {
            m_game.Hold(1, Keys.A);
        }
        m_game.Hold(3);
        Assert.Equal(PossibleStates.Falling, Sprite(hero));
        m_game.Hold(30);
        Assert.Equal(start.Y, hero.WorldPosition.Y);

        m_game.Hold(10, Keys.D);
        Assert.Equal(PossibleStates.Running, Sprite(hero));
        Assert.Equal(SpriteEffects.None, hero.CurrentSpriteEffects);
        m_game.Hold(30, Keys.D);
        // The right wall begins two tiles right of his start cell; the right edge of his collision
        // box must end within 2 pixels of it.
        int rightWall = (cell.X + 2) * CaveBankManager.roomWidth;
        Assert.InRange(hero.WorldPosition.X + hero.CollisionTex.Width, rightWall - 2, rightWall);

        m_game.Hold(40, Keys.A);
        Assert.Equal(SpriteEffects.FlipHorizontally, hero.CurrentSpriteEffects);
        int leftWall = (cell.X - 1) * CaveBankManager.roomWidth;
        Assert.InRange(hero.WorldPosition.X, leftWall, leftWall + 2);
        Assert.Equal(start.Y, hero.WorldPosition.Y);
    }

    private int CountJumps(int a_taps)
    {
        int jumps = 0;
        // Each tap is one frame with Space and one without, so every tap is a new press.
        for (int i = 0; i < a_taps; i++)
        {
            m_game.Hold(1, Keys.Space);
            if (Motion(m_game.Hero).Speed.Y == JumpSpeed)
            {
                jumps++;
            }
            m_game.Hold(1);
        }
        return jumps;
    }

    [Fact]
    public void JumpsInTheAirAreFiveAndAHatAddsItsExtraJumpsLandingGivesThemBack()
    {
        TreasureHero hero = StartInThePit();
        // Eight taps give five jumps, and he is still in the air afterwards.
        Assert.Equal(5, CountJumps(8));
        Assert.Equal(PossibleStates.InAir, Sprite(hero));

        HairStyle style = TreasureHero.CurrentSave.GetStyle();
        // Setting look value 5 to 18 gives a hat worth one extra jump.
        style.Values[5] = 18;
        TreasureHero.CurrentSave.ApplyStyle(style);
        // Sixty frames let him land, which gives him his jumps back.
        m_game.Hold(60);
        Assert.Equal(6, CountJumps(8));
    }

    [Fact]
    public void AFallOfFiveTilesHurtsTheHeroAHopDoesNot()
    {
        TreasureHero hero = StartInThePit();
        Point start = hero.WorldPosition;
        m_game.Hold(1, Keys.Space);
        m_game.Hold(40);
        Assert.Equal(start, hero.WorldPosition);
        Assert.Equal(hero.MaxEnergy(), hero.Energy());

        ClimbOntoTheLedge();
        Assert.Equal(start.Y - 5 * CaveBankManager.roomWidth, hero.WorldPosition.Y);
        m_game.Hold(20, Keys.A);
        // Waits at most 30 frames for him to return to the start row.
        for (int i = 0; i < 30 && hero.WorldPosition.Y != start.Y; i++)
        {
            m_game.Hold(1);
        }
        Assert.Equal(start.Y, hero.WorldPosition.Y);
        // The five-tile fall must cost more than 5 energy.
        Assert.True(hero.Energy() < hero.MaxEnergy() - 5);
    }
}
