/*
 * Covers the player's items: pickup into slots and onto the HUD, the gun, shield, glove and key
 * card, and the timed two-player item swap. Items are either handed over with GetItem or picked up
 * by walking, and slot contents are read through the private items array.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class ItemTests
{
    [Fact]
    public void WalkingOntoAPickupPutsItInASlotAndOnTheHud()
    {
        Game.Start();
        // Walking left from the start reaches the gun pickup, which lands in slot 0 and shows its
        // sprite on the HUD.
        Run("50 A");
        Assert.IsType<Gun>(Items(P1)[0]);
        Assert.Equal("Gun", P1.m_playerUI.items[0].sprite.name);
        Assert.True(GameObject.Find("GunPickup") == null);
    }

    /// <summary>
    /// Slot 0 fills first, and slot 1 only when slot 0 is full. With both full the pickup stays in
    /// the scene and FindIndex gives -1.
    /// </summary>
    [Theory]
    [InlineData(false, false, 0)]
    [InlineData(true, false, 1)]
    [InlineData(false, true, 0)]
    [InlineData(true, true, -1)]
    public void PickupGoesToTheFirstEmptySlotOrStays(bool full0, bool full1, int slot)
    {
        Game.Start();
        if (full0)
        {
            P1.GetItem(new Glove(), 0);
        }
        if (full1)
        {
            P1.GetItem(new Glove(), 1);
        }
        Place(P1, -3, 0);
        Run("2");
        Assert.Equal(slot, Array.FindIndex(Items(P1), i => i is Gun));
        Assert.Equal(slot < 0, GameObject.Find("GunPickup") != null);
    }

    [Fact]
    public void GunHitsTheFirstEnemyInTheFacingDirection()
    {
        Game.Start();
        P1.GetItem(new Gun(), 0);
        // The gun hits only the nearer enemy at x 5, taking it from 2 to 1. The one behind it at x
        // 8 keeps 2.
        BaseEnemy near = Spawn("FlyingSpawner", 5, 0), far = Spawn("FlyingSpawner", 8, 0);
        Run("R");
        Assert.Equal(1, Get<int>(near, "Health"));
        Assert.Equal(2, Get<int>(far, "Health"));
    }

    [Fact]
    public void HeldShieldBlocksBulletsShowsAndLocksTheOtherSlot()
    {
        Game.Start();
        P1.GetItem(new Shield(), 0);
        P1.GetItem(new Glove(), 1);
        // While the shield is held, the glove in the other slot cannot punch and bullet damage is
        // blocked. After one step without input the shield drops.
        Run("R", "R, T");
        Assert.True(P1.shieldObject.activeSelf);
        Assert.False(P1.m_animator.GetBool("Punch"));
        P1.TakeDamage("Bullet");
        Assert.Equal(25, P1.m_currentHealth);
        Run("1");
        Assert.False(P1.isShielded || P1.shieldObject.activeSelf);
    }

    [Fact]
    public void GloveHitsAndStunsAChargerInReachAndSendsTheHugeBulletBack()
    {
        Game.Start();
        P1.GetItem(new Glove(), 0);
        BaseEnemy charger = Spawn("ChargerSpawner", 1, 0), far = Spawn("ChargerSpawner", 3, 0);
        // Health 10 makes the glove's 5 damage visible. The charger out of reach at x 3 keeps its
        // starting 5.
        Set(charger, "Health", 10);
        GameObject prefab = Object.FindObjectOfType<BossSpawner>().Prefab.GetComponent<LastBoss>().bigBullet;
        HugeBullet huge = Object.Instantiate(prefab).GetComponent<HugeBullet>();
        // The huge bullet just above the player is within reach, so it gets marked as punched.
        huge.transform.position = new Vector3(0, 1, 0);
        Run("1", "R");
        Assert.Equal(5, Get<int>(charger, "Health"));
        Assert.True(Get<bool>(charger, "stunned"));
        Assert.Equal(5, Get<int>(far, "Health"));
        Assert.True(huge.punched);
    }

    [Fact]
    public void KeyCardActivatesTheTerminalAndIsConsumed()
    {
        Game.Start();
        // The card is picked up, then used at the terminal: the door opens, the slot and HUD icon
        // are cleared, and the terminal's on sprite fades in over the next 20 steps.
        Place(P1, 3, -3);
        Run("2", "R");
        Assert.IsType<KeyCard>(Items(P1)[0]);
        Place(P1, 5, -3);
        Run("1", "R");
        Assert.True(Find<Door>("Door").IsOn);
        Assert.Null(Items(P1)[0]);
        Assert.Null(P1.m_playerUI.items[0].sprite);
        Run("20");
        Assert.True(Find<KeyCardTerminal>("Terminal").SpriteTerminalOn.color.a > 0.9f);
    }

    [Fact]
    public void BothPlayersSwitchingWithinTheWindowSwapItems()
    {
        Game.Start();
        BaseItem gun = new Gun(), glove = new Glove();
        P1.GetItem(gun, 1);
        P2.GetItem(glove, 0);
        // Player 1's switch opens the window, and after 36 steps the charge indicator is about
        // half full. Player 2's switch inside the window then swaps the two selected items.
        Run("G", "36");
        Assert.True(P1.TransferLightLeft.activeSelf);
        Image charge = Get<Image>(ItemTransferManager.Instance, "m_transmissionChargeIndicator");
        Assert.InRange(charge.fillAmount, 0.4f, 0.6f);
        Assert.Contains("ItemSwitched", Heard(() => Run("K")));
        Assert.Same(glove, Items(P1)[1]);
        Assert.Same(gun, Items(P2)[0]);
        Assert.False(P1.m_switchingItem || P2.m_switchingItem || P1.TransferLightLeft.activeSelf);
    }

    /// <summary>
    /// A second switch 70 steps after the first still swaps. At 80 steps it fails and plays its own
    /// sound. Either way the switching state ends.
    /// </summary>
    [Theory]
    [InlineData(70, true)]
    [InlineData(80, false)]
    public void SwapNeedsTheSecondSwitchWithinOneAndAHalfSeconds(int frames, bool swapped)
    {
        Game.Start();
        P1.GetItem(new Gun(), 0);
        P2.GetItem(new Glove(), 0);
        string[] heard = Heard(() => Run("F", frames.ToString(), "K"));
        Assert.Equal(swapped, Items(P1)[0] is Glove);
        Assert.Equal(!swapped, heard.Contains("ItemSwitchAttemptFailed"));
        Assert.False(P1.m_switchingItem || P1.TransferLightLeft.activeSelf);
    }

    [Fact]
    public void NoNewSwitchUntilTheSwappedWindowRunsOut()
    {
        Game.Start();
        P1.GetItem(new Gun(), 0);
        P2.GetItem(new Glove(), 0);
        // A switch one step after a swap is ignored, but 70 steps later a new switch starts.
        Run("F", "10", "K", "1", "F");
        Assert.False(P1.m_switchingItem);
        Run("70", "F");
        Assert.True(P1.m_switchingItem);
    }
}
