/*
 * Opens the info screen from the main menu with three Down presses and Enter, then feeds it
 * gamepad buttons, one per frame. The full eleven-button combo must turn on both static debug
 * flags and add an eighth menu entry that opens the exception screen. A second combo must turn the
 * network flag off again without adding another entry. The same combo with an extra button
 * inserted must leave both flags off. The constructor and Dispose both clear the flags, so each
 * test starts and ends with them off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// Main menu -> Eldanex info screen, and the gamepad combo of that screen.
[Collection("Game")]
public sealed class InfoScreenTests : IDisposable
{
    /// <summary>
    /// Eleven buttons; they must arrive in this order with none in between.
    /// </summary>
    private static readonly Buttons[] ms_combo = new Buttons[]
    {
        Buttons.DPadUp, Buttons.DPadLeft, Buttons.DPadDown, Buttons.DPadRight, Buttons.X, Buttons.Y, Buttons.X,
        Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadUp
    };

    private readonly GameHarness m_game;

    public InfoScreenTests(GameHarness a_game)
    {
        m_game = a_game;
        // Clears any static flags that an earlier test left on before this test starts.
        Dispose();
    }

    public void Dispose()
    {
        ExceptionHandler.StoreExceptionInfos = false;
        ScreenManager.ms_drawNetworkDebugInfos = false;
    }

    private EldanexInfoScreen OpenInfoScreen()
    {
        m_game.ResetToMainMenu();
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        return Assert.IsType<EldanexInfoScreen>(m_game.Top);
    }

    // Each button goes down on its own frame, through an InputState of the game's own kind.
    private void PressButtons(IEnumerable<Buttons> a_buttons)
    {
        foreach (Buttons button in a_buttons)
        {
            InputState input = m_game.Screens.CreateInputState();
            // An empty last state and a current state holding only this button make each frame a
            // fresh press; a frame then runs before the next button.
            input.LastGamePadStates[0] = new GamePadState();
            input.CurrentGamePadStates[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, button);
            m_game.Top.HandleInput(input);
            m_game.Frames(1);
        }
    }

    [Fact]
    public void ComboAddsTheExceptionEntryWhichOpensItsScreenAndEscapeReturns()
    {
        EldanexInfoScreen info = OpenInfoScreen();
        IList<MenuEntryBase> entries = GameHarness.Entries(info);
        // Pins the positions of the seven entries shown before the combo.
        Assert.Equal(new[] { new Vector2(574f, 272f), new Vector2(574f, 341f), new Vector2(574f, 409f), new Vector2(574f, 18f), new Vector2(44f, 82f), new Vector2(44f, 208f), new Vector2(44f, 333f) },
                     entries.Select(e => e.Position));

        PressButtons(ms_combo);

        Assert.True(ScreenManager.ms_drawNetworkDebugInfos);
        Assert.True(ExceptionHandler.StoreExceptionInfos);
        // The entry list read before the combo has grown to eight, so the same list object is
        // changed in place.
        Assert.Equal(8, entries.Count);
        // Up then Enter must land on the new entry, which opens the exception screen; Escape
        // returns to the same info screen.
        m_game.Press(Keys.Up);
        m_game.Press(Keys.Enter);
        Assert.IsType<ExceptionInfosScreen>(m_game.Top);
        m_game.Press(Keys.Escape);
        Assert.Same(info, m_game.Top);

        PressButtons(ms_combo);

        Assert.False(ScreenManager.ms_drawNetworkDebugInfos);
        // A second combo keeps the count at eight, so the entry is not added twice.
        Assert.Equal(8, entries.Count);
        m_game.Press(Keys.Escape);
        Assert.IsType<MainMenuScreen>(m_game.Top);
    }

    [Fact]
    public void ComboBrokenByAWrongButtonDoesNothing()
    {
        OpenInfoScreen();

        // Inserts an extra X after the fifth button, giving X, X, Y where the combo has X, Y.
        PressButtons(ms_combo.Take(5).Concat(new[] { Buttons.X }).Concat(ms_combo.Skip(5)));

        Assert.False(ScreenManager.ms_drawNetworkDebugInfos);
        Assert.False(ExceptionHandler.StoreExceptionInfos);
    }
}
