/*
 * Checks the main menu, intro dialog, pause, game over and credits menus, plus Escape routing and
 * menu transitions. Several tests begin with Program.Start instead of Game.Start so they control
 * exactly when the first menu appears. Parallel runs are turned off for the assembly, because
 * every test drives the same static Program and scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Type = System.Type;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    /// <summary>
    /// A bare menu that counts Back calls and reports each one as handled, used to see which menu
    /// Escape reaches.
    /// </summary>
    class CountingMenu : AbstractMenu
    {
        public int backs;

        public override bool Back()
        {
            backs++;
            return true;
        }
    }

    [Fact]
    public void MainMenuOpensAtStartHidesOnAnyKeyAndQuitsOnEscape()
    {
        Game.Start();
        // The main menu is still hidden one step in and becomes visible after the second step.
        Assert.False(Menu<MainMenu>().IsVisible);
        Run("1");
        Assert.True(Menu<MainMenu>().IsVisible);
        Run("Space");
        Assert.False(Menu<MainMenu>().IsVisible);
        Assert.True(Menu<DialogMenu>().IsVisible);
        Program.Start();
        // After a fresh start, Escape on the main menu ends play.
        Run("2", "Escape");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void IntroDialogShowsSpacedTextForFiveSecondsThenTheInGameMenu()
    {
        Program.Start();
        Run("2", "Space");
        DialogMenu dialog = Menu<DialogMenu>();
        string text = dialog.LabelText.text;
        Assert.True(text.Length > 100);
        // Spaces fall exactly at indexes 10, 21, 32 and so on, one after each ten characters.
        Assert.All(Enumerable.Range(0, text.Length), i => Assert.Equal(i % 11 == 10, text[i] == ' '));
        // The dialog is still up after 245 steps and gone 10 later. The in-game menu follows
        // between 60 and 70 steps after that.
        Run("245");
        Assert.True(dialog.IsVisible);
        Run("10");
        Assert.False(dialog.IsVisible);
        Run("60");
        Assert.False(Menu<InGameMenu>().IsVisible);
        Run("10");
        Assert.True(Menu<InGameMenu>().IsVisible);
    }

    /// <summary>
    /// A space follows every tenth character, even the last one: ten characters get a trailing
    /// space, while nine get none.
    /// </summary>
    [Theory]
    [InlineData("abcdefghijklmnopqrstuvwxy", "abcdefghij klmnopqrst uvwxy")]
    [InlineData("0123456789", "0123456789 ")]
    [InlineData("012345678", "012345678")]
    public void DialogPutsASpaceAfterEveryTenthCharacter(string text, string shown)
    {
        Game.Start();
        Menu<DialogMenu>().Show(text);
        Assert.Equal(shown, Menu<DialogMenu>().LabelText.text);
    }

    [Fact]
    public void PauseMenuTogglesOnEscapeAndItsButtonsReloadOrQuit()
    {
        Program.Start();
        // Clicking QuitToMenu before pausing leaves the dialog up.
        Run("2", "Space", "click QuitToMenu");
        Assert.True(Menu<DialogMenu>().IsVisible);
        Run("Escape");
        PauseMenu pause = Menu<PauseMenu>();
        Assert.True(pause.IsVisible);
        Run("1", "Escape");
        Assert.False(pause.IsVisible);
        // While paused, holding D does not move player 1. Quitting to the menu destroys the pause
        // menu, and P1 then reads a player at the origin.
        Run("1", "Escape", "30 D", "click QuitToMenu");
        Assert.True(pause == null);
        Assert.Equal(Vector3.zero, P1.transform.position);
        Run("2", "Space", "Escape", "click QuitToDesktop");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void EscapeSendsBackToTheTopmostMenu()
    {
        Program.Start();
        Run("2", "Space");
        // The menu is given a Content child and an empty transition list before it is shown.
        var go = new GameObject("Counting");
        new GameObject("Content").transform.SetParent(go.transform);
        var menu = go.AddComponent<CountingMenu>();
        menu.TransitionAnimations = new UIAnimationAbstract[0];
        Run("1");
        menu.Show();
        // With only one step between them, two Escapes reach Back once. One more step lets the
        // next Escape through.
        Run("Escape", "1", "Escape");
        Assert.Equal(1, menu.backs);
        Run("1", "Escape");
        Assert.Equal(2, menu.backs);
    }

    [Fact]
    public void DeathOpensGameOverWhichStopsInputAndReloadsAfterThreeSeconds()
    {
        Game.Start();
        // Health 1 and a melee hit kill player 1. Afterwards, holding an arrow key leaves player 2
        // at its start, (0, -3).
        P1.m_currentHealth = 1;
        P1.TakeDamage("Melee");
        GameOverMenu menu = Menu<GameOverMenu>();
        Assert.True(menu.IsVisible);
        Run("30 LeftArrow");
        Assert.Equal(new Vector3(0, -3, 0), P2.transform.position);
        Run("120", "Space");
        Assert.True(menu == null);
        Assert.False(Menu<GameOverMenu>().IsVisible);
    }

    [Theory]
    [InlineData(typeof(GameOverMenu))]
    [InlineData(typeof(CreditMenu))]
    public void EndMenusIgnoreKeysForThreeSeconds(Type type)
    {
        Game.Start();
        AbstractMenu menu = Object.FindObjectsOfType<AbstractMenu>().First(m => m.GetType() == type);
        menu.Show();
        // Keys still do nothing after 145 steps and 4 more. The next Space destroys the menu.
        Run("145", "Space", "4");
        Assert.True(menu != null && menu.IsVisible);
        Run("Space");
        Assert.True(menu == null);
    }

    [Fact]
    public void MenuContentStaysActiveUntilItsOutTransitionEnds()
    {
        Program.Start();
        Run("2");
        GameObject content = Menu<MainMenu>().Content;
        Assert.True(content.activeSelf);
        // The content stays active 45 steps into the out transition and is inactive 10 steps
        // later.
        Run("Space", "45");
        Assert.True(content.activeSelf);
        Run("10");
        Assert.False(content.activeSelf);
    }
}
