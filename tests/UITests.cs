/*
 * Steps menus through Program.Start or Game.Start and Run, then samples alpha, scale, position and
 * rotation to check the fade, pulse, punch, slide and rotate animations at set points. Two tests
 * call the easing functions directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Ease = UIAnimationEasing;

public class UITests
{
    [Fact]
    public void TransitionsPulsesAndPunchesPlayWithTheirMenus()
    {
        Program.Start();
        // Partway in, the main menu's alpha is 0.75; after thirty more steps it is 1, while the
        // title scale keeps changing within 1 to 2.
        Run("2", "25");
        CanvasGroup fade = Menu<MainMenu>().Content.GetComponent<CanvasGroup>();
        Transform title = Menu<MainMenu>().Content.transform.Find("Title");
        Assert.Equal(0.75f, fade.alpha, 2);
        float pulse = title.localScale.x;
        Run("30");
        Assert.Equal(1, fade.alpha, 3);
        Assert.InRange(title.localScale.x, 1, 2);
        Assert.NotEqual(pulse, title.localScale.x);
        // Four steps after Space the dialog label is mid-punch at scale 1.5 to 2.
        Run("Space", "4");
        Transform label = Menu<DialogMenu>().LabelText.transform;
        Transform slide = Menu<DialogMenu>().Content.transform;
        Assert.InRange(label.localScale.x, 1.5f, 2);
        Run("20");
        // Meanwhile the main menu fades to 0.25 and the dialog content rises from about -50 toward
        // 0.
        Assert.Equal(0.25f, fade.alpha, 2);
        Assert.InRange(slide.localPosition.y, -60, -40);
        // Thirty more steps end these animations: fade at 0, label back to scale 1, content at y
        // 0.
        Run("30");
        Assert.Equal(0, fade.alpha, 3);
        Assert.Equal(1, label.localScale.x, 3);
        Assert.Equal(0, slide.localPosition.y, 3);
        Run("Escape", "24");
        Assert.InRange(Menu<PauseMenu>().Content.transform.localEulerAngles.z, 40, 50);
    }

    [Theory]
    [InlineData(Ease.EaseType.Linear)]
    [InlineData(Ease.EaseType.EaseInQuad)]
    [InlineData(Ease.EaseType.EaseOutQuad)]
    [InlineData(Ease.EaseType.EaseInOutQuad)]
    public void EasingRunsFromStartToEnd(Ease.EaseType type)
    {
        // With start 2 and end 5, each listed ease type returns exactly 2 at t 0 and 5 at t 1.
        Assert.Equal(2, Ease.CalculateEasing(type, 2, 5, 0), 4);
        Assert.Equal(5, Ease.CalculateEasing(type, 2, 5, 1), 4);
    }

    [Fact]
    public void PunchRestsAtBothEndsAndSwingsBetween()
    {
        // Amplitude 3 gives zero at t 0 and t 1, but a swing larger than 1 at t 0.1.
        Assert.Equal(0, Ease.punch(3, 0), 4);
        Assert.Equal(0, Ease.punch(3, 1), 4);
        Assert.True(System.Math.Abs(Ease.punch(3, 0.1f)) > 1);
    }

    [Fact]
    public void PulsePositionSwingsAroundItsTargetsOwnPlace()
    {
        Game.Start();
        Menu<InGameMenu>().Show();
        Transform bar = Menu<InGameMenu>().Content.transform.Find("BossBar");
        var ys = new List<float>();
        // Fifty single steps sample the bar's y, which swings between about 190 and 210, ten
        // either side of 200.
        for (int i = 0; i < 50; i++)
        {
            Run("1");
            ys.Add(bar.localPosition.y);
        }
        Assert.InRange(ys.Min(), 189.9f, 192);
        Assert.InRange(ys.Max(), 208, 210.1f);
    }
}
