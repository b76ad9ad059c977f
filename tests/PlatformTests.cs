/*
 * Tests for the moving platform and enemy scripts. Each one builds the component on a bare object,
 * sets its speed and limits, and advances time with Engine.Play, or with Track, which records one
 * reading per 0.02 s step. The asserts then compare positions or angles with the ranges the motion
 * should reach.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlatformTests : EngineTest
{
    static T Make<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

    /// <summary>
    /// The clock advances in fixed steps of 0.02 s, with a reading after each, so 2.5 s gives about
    /// 125 readings.
    /// </summary>
    static List<float> Track(System.Func<float> read, float seconds)
    {
        var values = new List<float>();
        for (int i = 0; i < seconds / 0.02f; i++)
        {
            Engine.Step(0.02f);
            values.Add(read());
        }
        return values;
    }

    /// <summary>It snaps onto firstEnd, then onto the other end, and stops once frozen.</summary>
    static void AssertGoesBackAndForthUntilFrozen(System.Func<float> read, float firstEnd, System.Action freeze)
    {
        List<float> track = Track(read, 2.5f);
        // IndexOf compares floats exactly, so the platform has to land on the end value exactly,
        // or IndexOf gives -1 and the range check fails. At speed 2 with maxOut 1, the end is 0.5
        // s out, about 25 steps, inside the allowed 30.
        Assert.InRange(track.IndexOf(firstEnd), 0, 30);
        Assert.True(track.IndexOf(-firstEnd) > track.IndexOf(firstEnd));
        freeze();
        // The reading taken right after freezing must still hold after another 0.5 s of play.
        float frozenAt = read();
        Engine.Play(0.5f);
        Assert.Equal(frozenAt, read());
    }

    [Fact]
    public void HorizontalGoesBackAndForthUntilFrozen()
    {
        var platform = Make<PlateformHorizontal>();
        platform.moveSpeed = 2;
        platform.maxOut = 1;
        // The horizontal platform goes to -1 first, the vertical one to +1.
        AssertGoesBackAndForthUntilFrozen(() => platform.transform.position.x, -1, () => platform.isFrozen = true);
    }

    [Fact]
    public void VerticalGoesUpAndDownUntilFrozen()
    {
        var platform = Make<PlateformVertical>();
        platform.moveSpeed = 2;
        platform.maxOut = 1;
        AssertGoesBackAndForthUntilFrozen(() => platform.transform.position.y, 1, () => platform.isFrozen = true);
    }

    [Fact]
    public void MoveWaitGoesOutWaitsAndComesBackInEachDirection()
    {
        var moves = new Dictionary<move_wait, Vector3>();
        foreach (var (type, direction) in new[] { (move_wait.move_type.MOVE_UP, Vector3.up), (move_wait.move_type.MOVE_DOWN, Vector3.down),
            (move_wait.move_type.MOVE_LEFT, Vector3.left), (move_wait.move_type.MOVE_RIGHT, Vector3.right) })
        {
            var platform = Make<move_wait>();
            platform.type = type;
            platform.speed = 2;
            platform.max_y = 1;
            platform.wait_time = 0.5f;
            moves[platform] = direction;
        }
        // Each position is projected on its platform's own direction, so every platform's outward
        // distance is positive. For example, MOVE_LEFT at x -1 gives -1 × -1 = 1.
        float Out(move_wait p) => p.transform.position.x * moves[p].x + p.transform.position.y * moves[p].y;

        // Out in 0.5 s, waiting until 1 s, back by 1.5 s, then waiting at the start.
        Engine.Play(0.8f);
        // At 0.8 s each platform should be waiting at distance 1. At 1.3 s it is on the way back,
        // and at 1.8 s it is back at the start.
        Assert.All(moves.Keys, p => Assert.InRange(Out(p), 1f, 1.05f));
        Engine.Play(0.5f);
        Assert.All(moves.Keys, p => Assert.InRange(Out(p), 0.2f, 0.8f));
        Engine.Play(0.5f);
        Assert.All(moves.Keys, p => Assert.InRange(Out(p), -0.05f, 0.01f));
    }

    [Fact]
    public void MouvementGoesRightThenLeftForItsSeconds()
    {
        var platform = Make<plateforme_mouvement>();
        platform.max_x = 1;
        platform.speed = 3;

        Engine.Play(1);
        // With max_x 1 and speed 3, the platform is near x 3 after one second and back near 0
        // after another.
        Assert.InRange(platform.transform.position.x, 2.9f, 3.1f);
        Engine.Play(1);
        Assert.InRange(platform.transform.position.x, -0.1f, 0.2f);
    }

    [Fact]
    public void RotationTurnsFreelyOrBetweenLimits()
    {
        var free = Make<rotation_platforme>();
        free.speed = 5;
        var limited = Make<rotation_platforme>();
        limited.type = rotation_platforme.PlateformeType.LIMIT_MOVE;
        limited.speed = 5;
        limited.min_rotation = 10;
        limited.max_rotation = 40;

        // Track advances both platforms, so the free one has also turned for 2 s when it is
        // checked.
        List<float> angles = Track(() => limited.transform.eulerAngles.z, 2);
        Assert.Equal(140f, free.transform.eulerAngles.z, 2);
        Assert.Equal(45f, angles.Max());
        // The limits are 10 and 40, yet the recorded angles must reach exactly 45 and 5, five
        // degrees past each limit.
        Assert.Equal(5f, angles.Min());
    }

    [Fact]
    public void MovingPlateformMovesAlongItsTypeAxisUnlessStopped()
    {
        var platforms = new List<MovingPlateform>();
        foreach (MovingPlateform.PlateformType type in new[] { MovingPlateform.PlateformType.horizontalTranslation,
            MovingPlateform.PlateformType.verticalTranslation, MovingPlateform.PlateformType.freeTranslation })
        {
            var platform = Make<MovingPlateform>();
            platform.type = type;
            platform.direction = new Vector3(1, 1, 0);
            platform.plateformSpeed = 2;
            platforms.Add(platform);
        }

        Engine.Play(1);
        // With direction (1, 1, 0) and speed 2 for 1 s, the horizontal type keeps only x, giving
        // (2, 0, 0). The vertical type keeps only y, giving (0, 2, 0), and the free type keeps
        // both, giving (2, 2, 0).
        Assert.Equal(new Vector3(2, 0, 0), Rounded(platforms[0].transform.position));
        Assert.Equal(new Vector3(0, 2, 0), Rounded(platforms[1].transform.position));
        Assert.Equal(new Vector3(2, 2, 0), Rounded(platforms[2].transform.position));

        // Each of the two is stopped by a different field, isFroze for one and canMove for the
        // other, and each must then stay where it was.
        platforms[0].isFroze = true;
        platforms[1].canMove = false;
        Engine.Play(1);
        Assert.Equal(new Vector3(2, 0, 0), Rounded(platforms[0].transform.position));
        Assert.Equal(new Vector3(0, 2, 0), Rounded(platforms[1].transform.position));
    }

    /// <summary>
    /// Rounding to three places keeps float drift from 50 small steps from breaking the exact
    /// Vector3 equality.
    /// </summary>
    static Vector3 Rounded(Vector3 v) => new Vector3(System.MathF.Round(v.x, 3), System.MathF.Round(v.y, 3), System.MathF.Round(v.z, 3));

    [Fact]
    public void EnemyTurnsEveryDelayer()
    {
        var enemy = Make<MovingEnemy>();
        enemy.direction = Vector3.right;
        enemy.speed = 2;
        enemy.delayer = 1;

        Engine.Play(1);
        Assert.InRange(enemy.transform.position.x, -2f, -1.8f);
        Engine.Play(1);
        // Although direction is right, the enemy must be near x -2 after one second and back near
        // 0 after the next, so it turns once per delayer of 1 s.
        Assert.InRange(enemy.transform.position.x, -0.15f, 0.15f);
    }
}
