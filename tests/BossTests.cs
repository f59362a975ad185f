/*
 * Drives the last boss fight through the shared Game helpers. Tests place players, step the
 * program, and read or overwrite the boss's private fields by reflection. Boss() stands both
 * players inside the arena, which creates the LastBoss, then forces a chosen phase and health so
 * each phase can be tested on its own. The theories pin the phase thresholds: shots count only in
 * BulletHell and spawned deaths only in Spawn, and each phase moves on once health drops below its
 * limit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class BossTests
{
    /// <summary>
    /// Players at x 39 and 41 flank the boss's spawn point at (40, 0), and one step with both
    /// inside creates it. The phase field holds a string, so any phase name can be forced directly.
    /// </summary>
    static LastBoss Boss(string phase = "BulletHell", int health = 100)
    {
        Place(P1, 39, 0);
        Place(P2, 41, 0);
        Run("1");
        LastBoss boss = Object.FindObjectOfType<LastBoss>();
        Set(boss, "phase", phase);
        Set(boss, "health", health);
        return boss;
    }

    [Fact]
    public void PlatesOpenTheArenaAndBothPlayersInsideStartTheBoss()
    {
        Game.Start();
        Door[] doors = Find<BossDoorUnlockController>("BossDoorUnlock").Doors;
        // One player on a plate is not enough: doors[0] stays closed until the second plate at
        // (26, -3) is also held.
        Place(P1, 26, 3);
        Run("2");
        Assert.False(doors[0].IsOn);
        Place(P2, 26, -3);
        Run("2");
        Assert.All(doors, d => Assert.True(d.IsOn));
        // A single player inside the arena spawns no boss.
        Place(P1, 39, 0);
        Run("2");
        Assert.Null(Object.FindObjectOfType<LastBoss>());
        // Heard returns only the sounds played inside the lambda, so the boss music must be the
        // one cue that starts the fight.
        string[] heard = Heard(() =>
        {
            Place(P2, 41, 0);
            Run("1");
        });
        Assert.Equal(new[] { "BossMusic" }, heard);
        Assert.All(doors, d => Assert.False(d.IsOn));
        // The fight switches to one shared camera and hides both player cameras.
        Assert.True(P1.soloCamera.gameObject.activeSelf);
        Assert.False(P1.playerCamera.gameObject.activeSelf || P2.playerCamera.gameObject.activeSelf);
        LastBoss boss = Object.FindObjectOfType<LastBoss>();
        Assert.Equal(new Vector3(40, 0, 0), boss.transform.position);
        Assert.Equal(8, boss.pressurePlates.Count);
    }

    [Fact]
    public void ShotsAndLitPlatesHurtTheBossAndItsBarFollows()
    {
        Game.Start();
        LastBoss boss = Boss();
        Renderer[] parts = boss.GetComponentsInChildren<Renderer>();
        // The materials are captured before any hit, so the last check can confirm that every part
        // gets its own material back.
        Material[] own = parts.Select(r => r.material).ToArray();
        P1.GetItem(new Gun(), 0);
        Place(P1, 36, 0);
        // A shot from x 36 lowers health from 100 to 99, and the bar's fill ratio follows as
        // health over 100.
        Run("R", "1");
        Assert.Equal(99, Get<int>(boss, "health"));
        Assert.Equal(0.99f, BossBar.Instance.FillRatio, 3);
        Set(boss, "phase", "Plates");
        Set(boss, "health", 30);
        // With health 30 forced into the Plates phase, exactly two plates show an enabled halo
        // after three steps.
        Run("3");
        PressurePlate[] lit = boss.pressurePlates.Where(p => p.transform.Find("Halo").GetComponent<SpriteRenderer>().enabled).ToArray();
        Assert.Equal(2, lit.Length);
        Place(P1, lit[0].transform.position.x, lit[0].transform.position.y);
        Place(P2, lit[1].transform.position.x, lit[1].transform.position.y);
        // Holding both lit plates lowers health from 30 to 26 over this run.
        Run("155");
        Assert.Equal(26, Get<int>(boss, "health"));
        Assert.Equal(0.26f, BossBar.Instance.FillRatio, 3);
        Run("30");
        Assert.Equal(own, parts.Select(r => r.material).ToArray());
    }

    [Fact]
    public void PunchedHugeBulletKillsTheBossAndOpensTheCreditsWhichReloadAfterThreeSeconds()
    {
        Game.Start();
        // In the Reflect phase with 5 health, one punched huge bullet is enough to finish the
        // boss.
        Boss("Reflect", 5);
        P1.GetItem(new Glove(), 0);
        Place(P1, 40, 3);
        Run("5", "R", "70");
        Assert.Equal(0, Get<int>(Object.FindObjectOfType<LastBoss>(), "health"));
        // The credits appear only after a delay, not at the moment health reaches 0.
        Assert.False(Menu<CreditMenu>().IsVisible);
        Run("40");
        CreditMenu credits = Menu<CreditMenu>();
        Assert.True(credits.IsVisible);
        Run("150", "Space");
        // Unity objects compare equal to null once destroyed, so this shows the credits menu is
        // gone after Space.
        Assert.True(credits == null);
    }

    /// <summary>
    /// At 76 a shot leaves 75 and the phase stays BulletHell. At 75 it leaves 74, below 75, and the
    /// phase becomes Spawn. In Spawn a shot changes nothing.
    /// </summary>
    [Theory]
    [InlineData("BulletHell", 76, 75, "BulletHell")]
    [InlineData("BulletHell", 75, 74, "Spawn")]
    [InlineData("Spawn", 60, 60, "Spawn")]
    public void ShotsHurtTheBossOnlyInBulletHellWhichEndsBelow75(string phase, int health, int after, string next)
    {
        Game.Start();
        LastBoss boss = Boss(phase, health);
        boss.IsShot();
        Assert.Equal(after, Get<int>(boss, "health"));
        Assert.Equal(next, Get<string>(boss, "phase"));
    }

    /// <summary>
    /// Each spawned death costs 3 health: 53 becomes 50 and stays in Spawn, while 52 becomes 49 and
    /// moves to Plates. In BulletHell a death is ignored.
    /// </summary>
    [Theory]
    [InlineData("Spawn", 53, 50, "Spawn")]
    [InlineData("Spawn", 52, 49, "Plates")]
    [InlineData("BulletHell", 60, 60, "BulletHell")]
    public void SpawnedDeathsHurtTheBossOnlyInSpawnWhichEndsBelow50(string phase, int health, int after, string next)
    {
        Game.Start();
        LastBoss boss = Boss(phase, health);
        boss.EnemyDied();
        Assert.Equal(after, Get<int>(boss, "health"));
        Assert.Equal(next, Get<string>(boss, "phase"));
    }

    [Fact]
    public void LeftoverSpawnsDieWhenThePlatesPhaseBegins()
    {
        Game.Start();
        LastBoss boss = Boss("Spawn", 50);
        // Spawn is private, so it is invoked by reflection, twice, to get two tracked enemies.
        MethodInfo spawn = typeof(LastBoss).GetMethod("Spawn", BindingFlags.Instance | BindingFlags.NonPublic);
        spawn.Invoke(boss, null);
        spawn.Invoke(boss, null);
        Run("1");
        BaseEnemy[] spawned = Get<List<GameObject>>(boss, "spawnedEnemies").Select(g => g.GetComponent<BaseEnemy>()).ToArray();
        // Health 1 makes one hit lethal. Chargers take the glove, because in the damage table a
        // bullet leaves a charger's health unchanged.
        Set(spawned[0], "Health", 1);
        spawned[0].TakeDamage(spawned[0] is BasicChargingEnemy ? "Glove" : "Bullet");
        // That death drops health from 50 to 47, below 50, so the phase becomes Plates and the
        // leftover spawn is destroyed within the next 40 steps.
        Assert.Equal("Plates", Get<string>(boss, "phase"));
        Run("40");
        Assert.True(spawned[1] == null);
    }
}
