/*
 * Drives Program.Build through the engine frame by frame and checks flight, hyperjumps, firing,
 * turret and enemy motion, level changes and the console front end. Level reloads the scene with
 * Engine.Load and returns the new ship. Objects must be found again after any reload, because Load
 * discards the old ones. Expected positions are speeds times 0.02 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static GameObject Level(int level)
    {
        Engine.LevelBuilder = Program.Build;
        Engine.Load(level);
        return Find("Ship");
    }

    static GameObject Find(string name) => Engine.Scene.Find(o => o.name == name);

    static int Count(string name) => Engine.Scene.Count(o => o.name == name);

    static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    static void AssertAt(GameObject o, float x, float y)
    {
        Assert.Equal(x, o.transform.position.x, 3);
        Assert.Equal(y, o.transform.position.y, 3);
    }

    [Fact]
    public void WFliesTheShipAlongItsHeadingAndAAndDTurnIt()
    {
        for (int level = 0; level <= 4; level++)
        {
            GameObject ship = Level(level);
            // At speed 5 a frame of W covers 0.1, so 10 frames reach (0, 1). Then 50 frames of D,
            // one second, must turn the ship 90° clockwise to face +x, and 100 frames of A turn it
            // 180° to face -x.
            Run(10, KeyCode.W);
            AssertAt(ship, 0, 1);
            Run(50, KeyCode.D);
            Run(10, KeyCode.W);
            AssertAt(ship, 1, 1);
            Run(100, KeyCode.A);
            Run(10, KeyCode.W);
            AssertAt(ship, 0, 1);
        }
    }

    [Fact]
    public void ABulletTouchingTheShipRestartsTheShipsLevel()
    {
        for (int level = 0; level <= 4; level++)
        {
            GameObject ship = Level(level);
            Run(5, KeyCode.W);
            Find("Enemy").transform.position = ship.transform.position;
            Engine.Frame();
            Assert.Equal(level, Application.loadedLevel);
            // The rebuilt ship is looked up again; the old reference is no longer in the scene.
            AssertAt(Find("Ship"), 0, 0);
        }
    }

    [Fact]
    public void LeftShiftHyperjumpsOncePerPressWhileHyperJumpsLast()
    {
        for (int level = 2; level <= 4; level++)
        {
            GameObject ship = Level(level);
            // Load does not clear Input.held, and the previous level ended with LeftShift held.
            // This empty frame releases it, so the next LeftShift counts as a press.
            Engine.Frame();
            // Two held frames give one jump of 3, leaving 2 of 3. Of the three later presses only
            // two find jumps left, ending at (0, 9).
            Run(2, KeyCode.LeftShift);
            AssertAt(ship, 0, 3);
            Assert.Contains("HyperJumps: 2", Engine.Labels);
            Assert.Equal(level == 2, Engine.Labels.Contains("Use HyperJumps!"));
            for (int press = 0; press < 3; press++)
            {
                Engine.Frame();
                Engine.Frame(KeyCode.LeftShift);
            }
            AssertAt(ship, 0, 9);
            Assert.Contains("HyperJumps: 0", Engine.Labels);
        }
    }

    [Fact]
    public void SpaceFiresAlongTheShipAtItsFireRateWhileAmmoLasts()
    {
        GameObject ship = Level(0);
        ship.transform.rotation = Quaternion.Euler(0, 0, -90);
        Engine.Frame(KeyCode.Space);
        GameObject shot = Find("Shot");
        Assert.Contains("Ammo: 9", Engine.Labels);
        // FireRate 0.5 s is 25 frames, so these 20 fire nothing. Meanwhile the shot, at 0.2 a
        // frame, has moved 4 along +x.
        Run(20, KeyCode.Space);
        Assert.Equal(1, Count("Shot"));
        AssertAt(shot, 4, 0);
        Run(10, KeyCode.Space);
        Assert.Equal(2, Count("Shot"));
        ship.GetComponent<BulletSpawner>().ammo = 0;
        Run(50, KeyCode.Space);
        Assert.Equal(2, Count("Shot"));
        // After 751 frames in all, the first shot has been destroyed but the later one remains.
        Run(670);
        Assert.Equal(1, Count("Shot"));
        Assert.DoesNotContain(shot, Engine.Scene);
    }

    [Fact]
    public void TheTurretFiresEveryFireRateAndSwaysAndSwingsBack()
    {
        Level(0);
        Transform turret = Find("Turret").transform;
        Func<float> heading = () => (turret.rotation * new Vector3(0, 1, 0)).y;
        Vector3 start = turret.position;
        float first = heading();
        Run(50);
        Assert.Null(Find("Bullet"));
        Vector3 sway = turret.position - start;
        Engine.Frame();
        GameObject bullet = Find("Bullet");
        Assert.Equal(turret.position, bullet.transform.position);
        Assert.Equal(turret.rotation, bullet.transform.rotation);
        // Forty-nine frames at speed 4 move the bullet 3.92 along the turret's heading.
        Vector3 flight = turret.position + turret.rotation * new Vector3(0, 3.92f, 0);
        Run(49);
        AssertAt(bullet, flight.x, flight.y);
        Vector3 swayBack = turret.position - start - sway;
        // A negative dot product means the sway has reversed direction.
        Assert.True(sway.x * swayBack.x + sway.y * swayBack.y < 0);
        Run(150);
        Assert.Equal(4, Count("Bullet"));
        float swing = heading() - first;
        Run(250);
        Assert.True(swing * (heading() - first - swing) < 0);
    }

    [Fact]
    public void TheEnemyTurnsEveryTwoSecondsAndTheMeteorDrifts()
    {
        Level(0);
        GameObject enemy = Find("Enemy"), rock = Find("Meteor");
        Vector3 enemyStart = enemy.transform.position, rockStart = rock.transform.position;
        Run(151);
        // Enemy speed 1 is 0.02 a frame: 101 frames up (2.02), then a 90° turn and 50 frames
        // toward -x (1). The meteor drifts 0.01 a frame, so 1.51 in 151 frames.
        AssertAt(enemy, enemyStart.x - 1, enemyStart.y + 2.02f);
        AssertAt(rock, rockStart.x - 1.51f, rockStart.y);
    }

    [Fact]
    public void ThePlayerReachingTheCosmonautLoadsTheNextLevel()
    {
        for (int level = 0; level <= 5; level++)
        {
            GameObject ship = Level(level), enemy = Find("Enemy");
            Vector3 cosmonaut = Find("Cosmonaut").transform.position;
            // The enemy on the cosmonaut must not change level; only the ship may. The enemy is
            // then moved away so it cannot hit the ship.
            enemy.transform.position = cosmonaut;
            Engine.Frame();
            Assert.Equal(level, Application.loadedLevel);
            enemy.transform.position = new Vector3(50, 50, 0);
            ship.transform.position = cosmonaut;
            Engine.Frame();
            Assert.Equal(level + 1, Application.loadedLevel);
        }
    }

    [Fact]
    public void PlayRunsTypedLinesAndPrintsTheScene()
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader("150 W\njump\n"));
        Console.SetOut(output);
        Program.Main();
        string text = output.ToString();
        Assert.Contains("Level 1", text);
        // 3.90 is 39 frames of W at 0.1. So the ship reached the cosmonaut at (0, 12) and loaded
        // level 1 after 111 of the 150 frames. "jump" is rejected and runs no frames.
        Assert.Contains("Ship (0.00, 3.90) heading 0", text);
        Assert.Contains("Ammo: 10", text);
        Assert.Contains("Not a key: jump", text);
    }
}
