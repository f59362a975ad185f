/*
 * Drives the two-player scene through Game.Start and Run, then checks player numbering, cameras,
 * movement past a dead zone, footstep sounds, damage with the health bar, and the shield. Each
 * test calls Game.Start first and reads state straight from P1 and P2.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class PlayerTests
{
    [Fact]
    public void PlayersGetTheirNumbersControlsAndCameras()
    {
        Game.Start();
        Assert.Equal(1, P1.m_playerNumber);
        Assert.Equal(2, P2.m_playerNumber);
        Assert.Same(Find<Camera>("Camera1"), P1.playerCamera);
        Assert.Same(Find<Camera>("Camera2"), P2.playerCamera);
        Assert.NotNull(P1.playerCamera.GetComponent<AudioListener>());
        Assert.Null(P2.playerCamera.GetComponent<AudioListener>());
        // LeftArrow moves only P2: its x drops below -0.1 while P1 stays at 0.
        Run("20 LeftArrow");
        Assert.True(P2.transform.position.x < -0.1f);
        Assert.Equal(0, P1.transform.position.x);
    }

    [Fact]
    public void PlayerMovesPastTheDeadZoneFacesWalksRunsAndTheCameraFollows()
    {
        Game.Start();
        // Six steps of A leave P1 at x 0, inside the dead zone; three more set Walking, and thirty
        // beyond that reach Running.
        Run("6 A");
        Assert.Equal(0, P1.transform.position.x);
        Run("3 A");
        Assert.True(P1.m_animator.GetBool("Walking"));
        Run("30 A");
        Assert.True(P1.m_animator.GetBool("Running"));
        Assert.True(P1.transform.position.x < -1);
        Assert.True(P1.playerCamera.transform.position.x < -0.5f);
        // With no key held both flags clear, but the last direction still points to negative x,
        // giving the model a yaw of 270 degrees.
        Run("40");
        Assert.False(P1.m_animator.GetBool("Running") || P1.m_animator.GetBool("Walking"));
        Assert.True(P1.m_currentDirection.x < 0 && P1.m_currentDirection.y == 0);
        Assert.Equal(270, P1.m_playerModelParent.transform.localEulerAngles.y, 1);
    }

    [Fact]
    public void WalkAnimationEventsPlayAlternatingSteps()
    {
        Game.Start();
        var helper = P1.GetComponentInChildren<AnimationEventHelper>();
        string[] heard = Heard(() =>
        {
            // Three events in a row alternate the sound, starting with Step1.
            helper.CallAnimationEvent();
            helper.CallAnimationEvent();
            helper.CallAnimationEvent();
        });
        Assert.Equal(new[] { "Step1", "Step0", "Step1" }, heard);
    }

    [Fact]
    public void DamageLowersTheHealthBarPlaysHurtKillsAndF1Refills()
    {
        Game.Start();
        Image bar = Get<Image>(P1, "m_healthBar");
        // Melee costs one point of the 25 maximum: 24 / 25 gives the 0.96 fill.
        Assert.Equal(new[] { "PlayerHurt" }, Heard(() => P1.TakeDamage("Melee")));
        Assert.Equal(24, P1.m_currentHealth);
        Assert.Equal(0.96f, bar.fillAmount, 3);
        Run("F1");
        Assert.Equal(25, P1.m_currentHealth);
        Assert.Equal(1, bar.fillAmount, 3);
        // From 1 health a boss hit empties the bar, plays HorsOnde and shows the game-over menu.
        P1.m_currentHealth = 1;
        Assert.Contains("HorsOnde", Heard(() => P1.TakeDamage("Boss")));
        Assert.Equal(0, bar.fillAmount, 3);
        Assert.True(Menu<GameOverMenu>().IsVisible);
    }

    [Theory]
    [InlineData("Melee")]
    [InlineData("Boss")]
    [InlineData("Glove")]
    public void ShieldLetsEveryDamageButBulletsThrough(string damage)
    {
        Game.Start();
        // With the shield in slot 0 and R pressed, each listed damage type still costs one point
        // while isShielded stays true.
        P1.GetItem(new Shield(), 0);
        Run("R");
        P1.TakeDamage(damage);
        Assert.True(P1.isShielded);
        Assert.Equal(24, P1.m_currentHealth);
    }
}
