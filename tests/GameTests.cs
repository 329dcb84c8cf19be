using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays as the example does: the typed commands, through the engine's frame loop.
public class GameTests
{
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Both Example's printing and Debug.Log write to Console, so this captures the game's log
        // too.
        Console.SetOut(output);
        Example.Start();
    }

    void Play(params string[] commands)
    {
        foreach (var command in commands) Example.Command(command);
    }

    /// <summary>
    /// Throws NullReferenceException when no object has that name, since Find then returns null.
    /// </summary>
    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    static void AssertAt(string name, float x, float y)
    {
        // Both values are compared after rounding to two decimal places.
        Assert.Equal(x, At(name).x, 2);
        Assert.Equal(y, At(name).y, 2);
    }

    string TakeOutput()
    {
        var text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    [Fact]
    public void MenuClickLoadsTheLevel()
    {
        Play("click");
        Assert.Contains("Start button pressed", TakeOutput());
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void WalkMovesAtSpeedAndFacesTheWay()
    {
        Play("click", "right 10");
        var sprite = GameObject.Find("Player").GetComponent<SpriteRenderer>();
        var animator = GameObject.Find("Player").GetComponent<Animator>();
        Assert.Equal((0.9f, false, 5f), (MathF.Round(At("Player").x, 2), sprite.flipX, animator.GetFloat("walkingSpeed")));
        Play("left 20");
        Assert.Equal((-0.9f, true), (MathF.Round(At("Player").x, 2), sprite.flipX));
        Play("wait 2");
        Assert.Equal(0, animator.GetFloat("walkingSpeed"));
    }

    [Fact]
    public void JumpRisesFromTheGroundAndLands()
    {
        Play("click", "right 51", "wait 1");
        // Drops the walk's output so the checks below see only the jump.
        TakeOutput();
        Play("jump", "wait 20");
        Assert.Contains("Sound: jump", TakeOutput());
        Assert.True(At("Player").y > 2);
        Play("wait 70");
        Assert.Contains("On land", TakeOutput());
        // 0.5 is the standing height: the Ground top at 0 plus half the player's height of 1.
        Assert.Equal(0.5f, At("Player").y, 2);
    }

    [Fact]
    public void EnemyKillsAndTheLevelRestarts()
    {
        Play("click", "right 30", "wait 20", "left 30", "wait 1");
        TakeOutput();
        Play("jump", "wait 20");
        var log = TakeOutput();
        Assert.Contains("Collide with enemy", log);
        Assert.Contains("Respawn called", log);
        // (0, 0.5) is where BuildLevel put the player.
        AssertAt("Player", 0, 0.5f);
    }

    [Fact]
    public void WaterRisesAtItsSpeed()
    {
        Play("click", "wait 50");
        Assert.Equal(-6.98f, At("Water").y, 3);
    }

    [Fact]
    public void BlocksTurnBackAtTheirLimits()
    {
        Play("click");
        var xs = new List<float>();
        var ys = new List<float>();
        for (int i = 0; i < 400; i++)
        {
            Play("wait 1");
            xs.Add(At("LeftRightBlock").x);
            ys.Add(At("UpDownBlock").y);
        }
        // 400 frames are 8 s of game time, long enough here to see each block reach both ends.
        Assert.Equal((-1.3, 3.1, -1.3, 3.1), (Math.Round(xs.Min(), 1), Math.Round(xs.Max(), 1), Math.Round(ys.Min(), 1), Math.Round(ys.Max(), 1)));
    }

    [Fact]
    public void MissileFliesRightFromTheSpawnPoint()
    {
        Play("click");
        // The copy exists after the click frame alone, at the spawn point (-12, 0.5) set in
        // BuildLevel.
        AssertAt("Missile(Clone)", -12, 0.5f);
        Play("wait 10");
        // 10 frames of 0.02 s at speed 10 is 2 units: -12 + 2 = -10.
        Assert.Equal(-10f, At("Missile(Clone)").x, 3);
    }

    [Fact]
    public void TrapsBringTheirEnemiesDown()
    {
        Play("click", "right 30");
        float y = At("Enemy0").y;
        Play("wait 1");
        Assert.Equal(y - 0.2f, At("Enemy0").y, 3);
        Play("right 60", "wait 40");
        AssertAt("Enemy0", 0, 2.25f);
        AssertAt("Enemy1", 3, 13.2f);
        AssertAt("Enemy2", 3, 6.35f);
    }

    [Fact]
    public void GateDestroysTheBridgeAndTurnsSolid()
    {
        Play("click", "right 92");
        Assert.Contains("DestroyItself collide with Player", TakeOutput());
        Assert.Null(GameObject.Find("Bridge"));
        Assert.False(GameObject.Find("Gate").GetComponent<BoxCollider2D>().isTrigger);
    }

    [Fact]
    public void ExitLoadsTheMenu()
    {
        Play("click", "right 140");
        Assert.Contains("Exit OnCollisionEnter2D", TakeOutput());
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("StartButton"));
    }

    [Fact]
    public void JumpPressedInTheAirWaitsForTheLanding()
    {
        Play("click", "right 51", "jump", "wait 5", "jump");
        TakeOutput();
        Play("wait 82");
        Assert.Contains("On land", TakeOutput());
        Assert.InRange(At("Player").y, 0.6f, 2.5f);
    }

    [Fact]
    public void OtherObjectsLeaveTrapsGateAndExitAlone()
    {
        Play("click");
        var missile = GameObject.Find("MissileSpawn").GetComponent<MissileSpawn>().missileGO;
        // Copies start at x 3, left of the traps at 4, 6 and 8, and at x 13, left of the Exit at
        // 14.
        UnityEngine.Object.Instantiate(missile, new Vector3(3, 0.5f, 0), Quaternion.identity);
        UnityEngine.Object.Instantiate(missile, new Vector3(13, 0.5f, 0), Quaternion.identity);
        Play("wait 40");
        // 6, 20 and 10 are the heights the enemies were built at.
        Assert.Equal(6, At("Enemy0").y);
        Assert.Equal(20, At("Enemy1").y);
        Assert.Equal(10, At("Enemy2").y);
        Assert.NotNull(GameObject.Find("Bridge"));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void WaterStopsAtItsBoundaryAndRespawnPutsItBack()
    {
        Play("click", "wait 120");
        var water = GameObject.Find("Water");
        Assert.InRange(water.transform.position.y, -5.9f, -5.87f);
        // Ten more frames leave it in the same band, so it has stopped.
        Play("wait 10");
        Assert.InRange(water.transform.position.y, -5.9f, -5.87f);
        Play("left 70", "wait 60");
        Assert.Contains("Collide with obstacle", TakeOutput());
        // -8 and speed 1 are the values BuildLevel gave the water.
        Assert.Equal(-8, water.transform.position.y);
        Assert.Equal(1, water.GetComponent<WaterBehavior>().speed);
    }

    [Fact]
    public void MissileIsGoneAfterItsTimeAndTheNextComesAfterTheDelay()
    {
        // A frame either way: the times are floats.
        Play("click", "wait 34");
        Assert.NotNull(GameObject.Find("Missile(Clone)"));
        Play("wait 3");
        Assert.Null(GameObject.Find("Missile(Clone)"));
        Play("wait 61");
        Assert.Null(GameObject.Find("Missile(Clone)"));
        Play("wait 3");
        // The click frame and waits of 34, 3, 61 and 3 make 102 frames, 2.04 s, against a
        // spawnDelay of 2; the new copy is still within 0.5 of x -12.
        Assert.InRange(At("Missile(Clone)").x, -12f, -11.5f);
    }
}
