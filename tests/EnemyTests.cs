/*
 * Exercises the enemies and the level objects they guard: robots, chargers, flying robots, turrets
 * and their bullets, spawners, enemy groups, plates, doors and lasers. Enemies come either from
 * cloning a spawner's prefab through Game.Spawn or from walking a player onto a spawner. The tests
 * then step the program and check positions, health, bullets and toggle states. Tests that watch
 * bullets keep a set of bullets already seen, so only the ones fired during the test count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

public class EnemyTests
{
    /// <summary>
    /// Clones the turret's bullet prefab and sets its position, direction and speed by hand, so the
    /// bullet does not depend on any turret's timing.
    /// </summary>
    static EnemyBullet Bullet(float x, float y, Vector2 direction)
    {
        var bullet = Object.Instantiate(Find<TurretEnemy>("Turret").bullet).GetComponent<EnemyBullet>();
        bullet.transform.position = new Vector3(x, y, 0);
        bullet.direction = direction;
        bullet.speed = 30;
        return bullet;
    }

    /// <summary>
    /// HashSet.Add returns false for a bullet already in the set, so Where keeps only new bullets
    /// and records them as seen in the same pass.
    /// </summary>
    static EnemyBullet[] NewBullets(HashSet<EnemyBullet> seen)
    {
        return Object.FindObjectsOfType<EnemyBullet>().Where(seen.Add).ToArray();
    }

    [Fact]
    public void RobotChasesShootsBlinksWhenHurtAndFadesAwayWhenDead()
    {
        Game.Start();
        BaseEnemy robot = Spawn("RobotSpawner", 6, 0);
        MeshRenderer look = robot.model.GetComponent<MeshRenderer>();
        // The robot spawned at x 6 must have closed in past 4.5 after 70 steps. Its first bullets
        // below y 5 show up only in the next 10.
        Run("70");
        Assert.True(robot.transform.position.x < 4.5f);
        Assert.DoesNotContain(Object.FindObjectsOfType<EnemyBullet>(), b => b.transform.position.y < 5);
        Run("10");
        Assert.Contains(Object.FindObjectsOfType<EnemyBullet>(), b => b.transform.position.y < 5);
        // One bullet hit turns the model translucent, alpha 0.5, a few steps later.
        robot.TakeDamage("Bullet");
        Run("4");
        Assert.Equal(0.5f, look.material.color.a);
        // Three bullets in total kill the robot. It stays in the scene while its alpha fades, then
        // it is destroyed.
        robot.TakeDamage("Bullet");
        robot.TakeDamage("Bullet");
        Run("20");
        Assert.True(robot.Dead && robot != null);
        Assert.InRange(look.material.color.a, 0.1f, 0.9f);
        Run("15");
        Assert.True(robot == null);
    }

    [Fact]
    public void ChargerDashesIntoAPlayerAndHitsInMelee()
    {
        Game.Start();
        // Player 2 is moved away so that only player 1, at the origin, is within reach.
        Place(P2, -20, 0);
        BaseEnemy charger = Spawn("ChargerSpawner", 1.8f, 0);
        // For the first 70 steps the charger neither moves nor hurts anyone. Then it dashes past x
        // 1 and deals 1 damage, taking player 1 from 25 to 24.
        Run("70");
        Assert.Equal(25, P1.m_currentHealth);
        Assert.Equal(1.8f, charger.transform.position.x);
        Run("30");
        Assert.Equal(24, P1.m_currentHealth);
        Assert.True(charger.transform.position.x < 1);
    }

    [Fact]
    public void FlyingRobotShootsFromItsShootingPoint()
    {
        Game.Start();
        Place(P2, -20, 0);
        BaseEnemy flying = Spawn("FlyingSpawner", 0.3f, 0);
        var seen = new HashSet<EnemyBullet>(Object.FindObjectsOfType<EnemyBullet>());
        EnemyBullet[] shot = new EnemyBullet[0];
        // Steps at most 100 times until a new low bullet appears, so the exact fire delay does not
        // need to be known.
        for (int i = 0; i < 100 && shot.Length == 0; i++)
        {
            Run("1");
            shot = NewBullets(seen).Where(b => b.transform.position.y < 5).ToArray();
        }
        Assert.Single(shot);
        // The bullet starts at the model's ShootingPoint, not at the enemy's own origin.
        Assert.Equal(flying.model.transform.Find("ShootingPoint").position, shot[0].transform.position);
        Assert.NotEqual(flying.transform.position, shot[0].transform.position);
    }

    /// <summary>
    /// Each row gives the health a fresh enemy has left after one hit of the named damage. Dead
    /// must be true exactly when health reaches 0 or less, as for a charger hit by the glove.
    /// </summary>
    [Theory]
    [InlineData("RobotSpawner", "Bullet", 2)]
    [InlineData("RobotSpawner", "Glove", 2)]
    [InlineData("FlyingSpawner", "Bullet", 1)]
    [InlineData("FlyingSpawner", "Glove", 3)]
    [InlineData("ChargerSpawner", "Bullet", 5)]
    [InlineData("ChargerSpawner", "Glove", 0)]
    [InlineData("ChargerSpawner", "Melee", 4)]
    public void EachEnemyTakesDamageByItsOwnTable(string spawner, string damage, int health)
    {
        Game.Start();
        BaseEnemy enemy = Spawn(spawner, 30, 30);
        enemy.TakeDamage(damage);
        Assert.Equal(health, Get<int>(enemy, "Health"));
        Assert.Equal(health <= 0, enemy.Dead);
    }

    [Fact]
    public void RobotDodgesAwayFromThePlayerWhereItStands()
    {
        Game.Start();
        Place(P1, 16, 0);
        BaseEnemy robot = Spawn("RobotSpawner", 20, 0);
        // Starting only 4 units from player 1, the robot must back off to more than 4.2 units
        // within 30 steps of being told to attack.
        robot.AttackPlayer();
        Run("30");
        Assert.True(Vector2.Distance(robot.transform.position, P1.transform.position) > 4.2f);
    }

    [Fact]
    public void EnemyBulletHurtsTheFirstPlayerStopsAtTheTilemapAndExpires()
    {
        Game.Start();
        Place(P2, 2, 0);
        // hit flies right from x -2 and meets player 1 at the origin before player 2 at x 2. wall
        // flies up from y 8, and idle never moves.
        EnemyBullet hit = Bullet(-2, 0, new Vector2(1, 0)), wall = Bullet(0, 8, new Vector2(0, 1)), idle = Bullet(-5, 5, Vector2.zero);
        Run("40");
        // Only the first player struck loses health, and both moving bullets are destroyed on
        // contact.
        Assert.Equal(24, P1.m_currentHealth);
        Assert.Equal(25, P2.m_currentHealth);
        Assert.True(hit == null && wall == null);
        // The idle bullet survives 145 steps but is gone by 155, so bullets expire with time even
        // without hitting anything.
        Run("105");
        Assert.True(idle != null);
        Run("10");
        Assert.True(idle == null);
    }

    [Fact]
    public void TurretFiresFourWayBurstsThenPauses()
    {
        Game.Start();
        var seen = new HashSet<EnemyBullet>(Object.FindObjectsOfType<EnemyBullet>());
        var shots = new List<int>();
        for (int frame = 0; frame < 170; frame++)
        {
            Run("1");
            EnemyBullet[] fresh = NewBullets(seen);
            if (fresh.Length > 0)
            {
                // Every burst is four bullets whose rounded directions are right, up, left and
                // down, in that order.
                Assert.Equal(new[] { (1, 0), (0, 1), (-1, 0), (0, -1) }, fresh.Select(b => ((int)Math.Round(b.direction.x), (int)Math.Round(b.direction.y))));
                shots.Add(frame);
            }
        }
        // There are 9 or 10 bursts in the first 100 steps, none from 106 to 149, and firing
        // resumes from 150 on.
        Assert.InRange(shots.Count(f => f < 100), 9, 10);
        Assert.DoesNotContain(shots, f => f > 105 && f < 150);
        Assert.Contains(shots, f => f >= 150);
    }

    [Fact]
    public void SpawnersSpawnOnEntryAndTheClearedGroupReopens()
    {
        Game.Start();
        EnemyGroup group = Find<EnemyGroup>("EnemyGroup");
        Assert.All(group.TogglableObjects, t => Assert.True(t.IsOn));
        Spawner[] spawners = group.GetComponentsInChildren<Spawner>();
        // The first spawner is entered twice to show that re-entry spawns nothing more: three
        // spawners give three enemies.
        foreach (Spawner spawner in spawners.Append(spawners[0]))
        {
            Place(P1, spawner.transform.position.x, spawner.transform.position.y);
            Run("2");
            Assert.True(Vector2.Distance(spawner.transform.position, Get<BaseEnemy>(spawner, "_spawnedEnemy").transform.position) < 0.2f);
        }
        Assert.All(group.TogglableObjects, t => Assert.False(t.IsOn));
        BaseEnemy[] enemies = Object.FindObjectsOfType<BaseEnemy>();
        Assert.Equal(3, enemies.Length);
        foreach (BaseEnemy enemy in enemies)
        {
            for (int i = 0; i < 3; i++)
            {
                // Three hits of a damage type that hurts each kind kill every enemy. One more step
                // lets the group see that it is cleared and reopen.
                enemy.TakeDamage(enemy is BasicChargingEnemy ? "Glove" : "Bullet");
            }
        }
        Run("1");
        Assert.All(group.TogglableObjects, t => Assert.True(t.IsOn));
        Assert.True(group.ObjectToActivate.activeSelf);
    }

    [Fact]
    public void GroupStaysClosedWhileAnySpawnerIsUnresolved()
    {
        Game.Start();
        EnemyGroup group = Find<EnemyGroup>("EnemyGroup");
        // At (14, 3) player 1 triggers only one spawner, so killing its robot leaves the other
        // spawners unresolved and the group closed.
        Place(P1, 14, 3);
        Run("2");
        BaseEnemy robot = Object.FindObjectOfType<BaseRobotEnemy>();
        for (int i = 0; i < 3; i++)
        {
            robot.TakeDamage("Bullet");
        }
        Run("2");
        Assert.True(robot.Dead);
        Assert.All(group.TogglableObjects, t => Assert.False(t.IsOn));
        Assert.False(group.ObjectToActivate.activeSelf);
    }

    [Fact]
    public void PlatesDoorsAndLasersFollowTheirStateAndVAndBForceAllOn()
    {
        Game.Start();
        Laser laser = Find<Laser>("Laser");
        Door door = Find<Door>("Door");
        // Standing on the plate at (6, 3) turns the laser on and hides its sprite. Leaving the
        // plate turns the laser off and shows the sprite.
        Place(P1, 6, 3);
        Run("2");
        Assert.True(laser.IsOn);
        Assert.False(laser.SpriteLaser.gameObject.activeSelf);
        Place(P1, 0, 0);
        Run("2");
        Assert.False(laser.IsOn);
        Assert.True(laser.SpriteLaser.gameObject.activeSelf);
        // V alone does not open the door. Holding V and B together turns every togglable object on
        // and slides the right door past 1.7. Once released, the door closes back under 1.1.
        Run("10 V");
        Assert.False(door.IsOn);
        Run("100 V, B");
        Assert.All(Object.FindObjectsOfType<TogglableObject>(), t => Assert.True(t.IsOn));
        Assert.True(door.RightDoor.localPosition.x > 1.7f);
        Run("100");
        Assert.False(door.IsOn);
        Assert.True(door.RightDoor.localPosition.x < 1.1f);
    }
}
