/*
 * Checks the main menu's two ways to the quit question inside the shared harness. QuitTests starts
 * the built game as a separate dotnet process and sends it real key events with xdotool, because
 * only a process of its own can show an actual exit and its exit code. Xdotool runs one xdotool
 * command, waits for it and returns its output.
 */
using System;
using System.Diagnostics;
using System.IO;
using Base;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public sealed class StartTests
{
    private readonly GameHarness m_game;

    public StartTests(GameHarness a_game)
    {
        m_game = a_game;
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksBeforeQuitting()
    {
        m_game.ResetToMainMenu();
        Assert.IsType<MainMenuScreen>(m_game.Top);
        Assert.NotNull(m_game.Find<MainMenuScreen2>());

        m_game.Press(Keys.Escape);

        Assert.IsType<MessageMenuScreen>(m_game.Top);
    }

    [Fact]
    public void ArrowsReachTheExitEntryWhoseQuestionCanBeRefused()
    {
        m_game.ResetToMainMenu();
        MainMenuScreen menu = Assert.IsType<MainMenuScreen>(m_game.Top);
        // The main menu has five entries, so four Downs reach the last one, exit.
        Assert.Equal(5, GameHarness.Entries(menu).Count);

        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Down);
        m_game.Press(Keys.Enter);
        Assert.IsType<MessageMenuScreen>(m_game.Top);

        // Right moves the question's selection off its preselected answer to the one that refuses.
        m_game.Press(Keys.Right);
        m_game.Press(Keys.Enter);
        m_game.Frames(15);

        // After refusing, the very same menu instance is back on top.
        Assert.Same(menu, m_game.Top);
    }
}

// The built game as a player starts it, in a process of its own on the tests' display; keys reach it through xdotool.
public sealed class QuitTests
{
    [Fact]
    public void AcceptingTheQuestionEndsTheGameWithCodeZero()
    {
        // A temporary XDG_DATA_HOME gives the started game its own data folder, which finally
        // deletes.
        string dataHome = Path.Combine(Path.GetTempPath(), "treasurehunt-quit-" + Guid.NewGuid().ToString("N"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "TreasureHunt.dll");
        start.WorkingDirectory = AppContext.BaseDirectory;
        start.UseShellExecute = false;
        start.Environment["XDG_DATA_HOME"] = dataHome;
        // ALSOFT_DRIVERS=null makes OpenAL Soft use its null backend, so no sound device is
        // needed.
        start.Environment["ALSOFT_DRIVERS"] = "null";
        using (Process game = Process.Start(start))
        {
            try
            {
                // search --sync waits until the process shows a visible window; the first line of
                // output is that window's id.
                string window = Xdotool("search --sync --onlyvisible --pid " + game.Id).Split('\n')[0];
                Xdotool("windowfocus --sync " + window);
                // The sleeps give the game time to reach its main menu before Escape and to show
                // the question before Return.
                System.Threading.Thread.Sleep(2000);
                Xdotool("key --delay 400 Escape");
                System.Threading.Thread.Sleep(1000);
                Xdotool("key --delay 400 Return");

                // If the game is still running after 30 seconds this fails, and finally kills the
                // process.
                Assert.True(game.WaitForExit(30000), "the game is still running");
                Assert.Equal(0, game.ExitCode);
            }
            finally
            {
                if (!game.HasExited)
                {
                    game.Kill();
                }
                if (Directory.Exists(dataHome))
                {
                    Directory.Delete(dataHome, true);
                }
            }
        }
    }

    private static string Xdotool(string a_arguments)
    {
        ProcessStartInfo start = new ProcessStartInfo("xdotool", a_arguments);
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        using (Process xdotool = Process.Start(start))
        {
            // The output is read to the end before WaitForExit, so a full output pipe cannot stall
            // xdotool.
            string output = xdotool.StandardOutput.ReadToEnd();
            Assert.True(xdotool.WaitForExit(60000), "xdotool " + a_arguments);
            return output;
        }
    }
}
