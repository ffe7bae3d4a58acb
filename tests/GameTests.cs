/*
 * Plays the game's scene through Scene.Play and checks the text it returns and the objects left
 * behind: waves, beams picked by keys, kills, mixed beams, jumps, creatures walking in, health
 * loss and regrowth, game over, the colour dish and mouse look. Quiet gives each test a scene
 * without a director, and Place, Droplet and Walker add the creatures it needs. The director's
 * private alive count is read, and once set, by reflection. Every test rebuilds the shared scene
 * first, which is why parallel runs are turned off.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scene and the scripts' statics are one per process, as in the engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, each played on the scene that the start builds.</summary>
public class GameTests
{
    /// <summary>
    /// Private static, so it is read with GetValue(null) and has no instance.
    /// </summary>
    static readonly FieldInfo alive = typeof(AIDirector).GetField("alive", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>The scene without its director, so that only the creatures a test places come.</summary>
    static void Quiet()
    {
        Scene.Build(1);
        // The director comes from Scene.Build, so it can only be removed after the build and
        // before the first Play.
        Object.Destroy(Object.FindObjectsOfType<AIDirector>()[0]);
        Scene.Play("1");
    }

    /// <summary>A creature where the director would put one, facing the flower.</summary>
    static GameObject Place(GameObject prefab, float x, float z)
    {
        // LookRotation(-x, 0, -z) points back at the origin; for example, a creature placed at (0,
        // 100) faces (0, 0, -100).
        return Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.LookRotation(new Vector3(-x, 0, -z))) as GameObject;
    }

    static Droplet_S Droplet(string colour, float x, float z)
    {
        Droplet_S drop = Place(References.dropletObj, x, z).GetComponent(typeof(Droplet_S)) as Droplet_S;
        drop.SetColour(new LightColour(colour));
        return drop;
    }

    static Walker_S Walker(float x, float z, string eyes = "red")
    {
        Walker_S walker = Place(References.walkerObj, x, z).GetComponent(typeof(Walker_S)) as Walker_S;
        // The one colour is given to both eyes.
        walker.SetColour(new LightColour(eyes), new LightColour(eyes));
        return walker;
    }

    static LineRenderer[] Beams(string colour)
    {
        // Lasers are matched by colour name, and only lines with a start alpha above zero count,
        // so an unlit laser of that colour is left out.
        return Object.FindObjectsOfType<Laser_S>().Where(l => l.GetCol().Equals(colour))
            .Select(l => l.GetComponent(typeof(LineRenderer)) as LineRenderer).Where(l => l.startColor.a > 0).ToArray();
    }

    [Fact]
    public void EachWaveScoresAndSpawnsOnTheCircleWhileUnderTheCap()
    {
        Scene.Build(1);
        Scene.Play("1");
        Component creature = Object.FindObjectsOfType<MonoBehaviour>().Single(b => b is Droplet_S || b is Walker_S);
        // The precision of 0 compares after rounding, so any distance that rounds to 900 passes.
        Assert.Equal(900, Vector3.Distance(creature.transform.position, Vector3.zero), 0);
        Assert.Equal(1, alive.GetValue(null));
        // With the count forced to 5, the test expects that no second creature appears during the
        // later play.
        alive.SetValue(null, 5);
        Assert.Contains("gui: score:20", Scene.Play("155"));
        Assert.Single(Object.FindObjectsOfType<MonoBehaviour>(), b => b is Droplet_S || b is Walker_S);
    }

    [Fact]
    public void WavesBringWalkersSeldomAndPrimariesMost()
    {
        int walkers = 0, primaries = 0;
        for (int seed = 0; seed < 100; seed++)
        {
            Scene.Build(seed);
            Scene.Play("1");
            // Counts walkers whose two eyes both have a name other than "eye"; the totals from 100
            // builds are checked against ranges rather than exact values.
            walkers += Object.FindObjectsOfType<Walker_S>().Count(w => w.LeftEye.name != "eye" && w.RightEye.name != "eye");
            primaries += Object.FindObjectsOfType<Droplet_S>().Count(d => new[] { "red", "green", "blue" }.Contains(d.GetColour().GetColourAsString()));
        }
        Assert.InRange(walkers, 4, 18);
        Assert.InRange(primaries, 40, 70);
    }

    [Fact]
    public void KeysPickTheColourAndShiftFiresAlongTheAim()
    {
        Quiet();
        foreach (string[] pick in new[] { new[] { "2", "green" }, new[] { "Q", "blue" }, new[] { "E", "red" } })
        {
            Scene.Play("1 " + pick[0]);
            Assert.Contains("beam " + pick[1] + " (1.0, 7.0, -19.0) -> ", Scene.Play("2 LeftShift"));
            // An end z between 9900 and 10000 shows the beam met nothing on its way.
            Assert.InRange(Beams(pick[1]).Single().end.z, 9900, 10000);
            Assert.DoesNotContain("beam", Scene.Play("3"));
        }
        // After the loop the picked colour is the last one, red, so the red beam now stops at the
        // green droplet's near side, between z 80 and 100.
        Droplet("green", 0, 100);
        Scene.Play("2 LeftShift");
        Assert.InRange(Beams("red").Single().end.z, 80, 100);
    }

    [Fact]
    public void ABeamOfItsOwnColourKillsADroplet()
    {
        Quiet();
        Droplet_S drop = Droplet("red", 0, 100);
        Scene.Play("2");
        int before = (int)alive.GetValue(null);
        string shown = Scene.Play("3 E LeftShift");
        // A destroyed object tests false through the Object bool conversion, which is also how
        // `!drop` works here.
        Assert.True(!drop);
        Assert.Contains("gui: score:30", shown);
        Assert.Contains("death", shown);
        Assert.Contains("effects: die effect\n", shown);
        // The kill must lower the director's count by exactly one.
        Assert.Equal(before - 1, alive.GetValue(null));
    }

    [Fact]
    public void AnotherColourGrowsTheDropletAndGoesOnMixedFromTheHit()
    {
        Quiet();
        Droplet_S drop = Droplet("blue", 0, 100);
        Scene.Play("2");
        Scene.Play("3 E LeftShift");
        // Surviving means the droplet is still true and has grown past a scale of 1.
        Assert.True(drop && drop.transform.localScale.x > 1);
        LineRenderer mixed = Beams("magenta").Single();
        // The magenta beam starts near the droplet and, with a far end past z 9900, carries on
        // along the aim.
        Assert.InRange(Vector3.Distance(mixed.start, drop.transform.position), 4, 13);
        Assert.InRange(mixed.end.z, 9900, 10200);
    }

    [Fact]
    public void EyesDieToTheirColourAndTheSecondEndsTheWalker()
    {
        Quiet();
        Walker_S walker = Walker(0, 100);
        Scene.Play("2");
        int before = (int)alive.GetValue(null);
        string shown = Scene.Play("25 E LeftShift");
        Assert.True(!walker);
        Assert.Contains("gui: score:400", shown);
        Assert.Contains("damage x2", shown);
        // The effect count is checked as printed, without interpreting it.
        Assert.Contains("effects: die effect x17", shown);
        Assert.Equal(before - 1, alive.GetValue(null));
    }

    [Fact]
    public void AnotherColourBouncesMixedOffAnEye()
    {
        Quiet();
        Walker_S walker = Walker(0, 100, "blue");
        Scene.Play("2");
        string shown = Scene.Play("6 E LeftShift");
        // Both eyes must survive the wrong colour.
        Assert.True(walker.LeftEye && walker.RightEye);
        Assert.Contains("beam magenta", shown);
        Assert.Contains("gui: score:0", shown);
    }

    [Fact]
    public void SpaceSendsTheDropletInTheCrosshairUpAndItComesDown()
    {
        Quiet();
        Droplet_S drop = Droplet("red", 0, 300);
        Scene.Play("2");
        Scene.Play("1 Space");
        string shown = Scene.Play("10");
        // Only a range is checked in the air, while the landing height below is held to three
        // decimals.
        Assert.InRange(drop.transform.position.y, 12, 30);
        Assert.Contains("sounds: jump", shown);
        Assert.Contains("effects: jump effect", shown);
        Scene.Play("70");
        Assert.Equal(8, drop.transform.position.y, 3);
    }

    [Fact]
    public void CreaturesTurnAndWalkToTheFlowerOrToANearerPlayer()
    {
        Quiet();
        Droplet_S drop = Droplet("red", 300, 300);
        Walker_S walker = Walker(100, -120);
        Vector3 dropFrom = new Vector3(300, 8, 300), walkerFrom = new Vector3(100, 6, -120);
        Scene.Play("30");
        Vector3 toPlayer = Scene.player.transform.position - walkerFrom;
        toPlayer.y = 0;
        Assert.True(Vector3.Distance(drop.transform.position, dropFrom) > 40);
        // A dot product above 0.99 means the droplet moved almost straight toward the origin.
        Assert.True(Vector3.Dot((drop.transform.position - dropFrom).normalized, (Vector3.zero - dropFrom).normalized) > 0.99f);
        Assert.True(Vector3.Distance(walker.transform.position, walkerFrom) > 40);
        // The walker's reference direction points at the player's current position on the ground
        // plane, since y is zeroed.
        Assert.True(Vector3.Dot((walker.transform.position - walkerFrom).normalized, toPlayer.normalized) > 0.98f);
    }

    [Fact]
    public void ACreatureHurtsWhatItReachesAndIsGone()
    {
        Quiet();
        // One walker starts 60 from the origin and one 80 the other way, and the droplet starts
        // off to the side at (60, 0).
        Walker_S atFlower = Walker(0, 60), atPlayer = Walker(0, -80);
        Droplet_S neverHit = Droplet("red", 60, 0);
        int before = (int)alive.GetValue(null);
        string shown = Scene.Play("40");
        Assert.True(!atFlower && !atPlayer && !neverHit);
        Assert.Contains("big hit", shown);
        Assert.Contains("small hit", shown);
        // 100 + 40 × 0.18 − 60 = 47.2, and with precision 0 the check passes for any value that
        // rounds to 47.
        Assert.Equal(100 + 40 * 0.18f - 60, References.Get("flower health"), 0);
        Assert.InRange(References.Get("player health"), 60, 64);
        // The three placed creatures must all be gone from the count.
        Assert.Equal(before - 3, alive.GetValue(null));
    }

    [Fact]
    public void HealthRegrowsAndTheBarsShowIt()
    {
        Quiet();
        Walker(0, -80);
        Scene.Play("39");
        float hurt = References.Get("player health");
        string shown = Scene.Play("50");
        // The gain of 9 equals 50 × 0.18, the same figure used in the flower check above.
        Assert.Equal(hurt + 9, References.Get("player health"), 1);
        // Formatting with the invariant culture keeps the decimal point a dot whatever the
        // machine's locale.
        Assert.Contains("bars: flower health 1.16, player health " + ((hurt + 9) / 100).ToString("F2", System.Globalization.CultureInfo.InvariantCulture), shown);
    }

    [Fact]
    public void FlowerOrPlayerHealthBelowZeroEndsTheGameInSilence()
    {
        // Runs once with the walkers at z 60 and once at z −80; Quiet rebuilds the scene for each
        // run.
        foreach (float z in new[] { 60f, -80f })
        {
            Quiet();
            Walker(0, z);
            Walker(30, z);
            Walker(-30, z);
            Scene.Play("60");
            GUIScript.AddScore(30);
            string shown = Scene.Play("3 LeftShift");
            // The 30 added just before still yields a final score of 0, and the sounds line is
            // printed empty.
            Assert.Contains("gui: [black]\ngui: final score:0", shown);
            Assert.Contains("sounds: \n", shown);
        }
    }

    [Fact]
    public void AimingLightsThePaddleOfItsColourAndAimingAwayRestsIt()
    {
        Quiet();
        Droplet_S drop = Droplet("red", 0, 300);
        Assert.Contains("dish: red\n", Scene.Play("2"));
        GameObject paddle = Object.FindObjectsOfType<ColourDish>()[0].colours[9];
        // Starts the paddle from a known scale so the resting value below can be compared exactly.
        paddle.transform.localScale = Vector3.one * 2;
        // Moving the droplet off the aim line is what leaves the dish empty.
        drop.transform.position = new Vector3(300, 8, 300);
        Assert.Contains("dish: \n", Scene.Play("1"));
        Assert.Equal("idle", paddle.animation.playing);
        Assert.Equal(1.293497f, paddle.transform.localScale.x);
    }

    [Fact]
    public void MouseXTurnsThePlayerAndItsAimAndMouseYTiltsWithinThreeDegrees()
    {
        Quiet();
        Scene.Play("6 MouseX=100");
        Assert.Equal(1, Scene.player.transform.TransformDirection(Vector3.forward).x, 3);
        // The dish's x of 6 is checked to three decimals after the turn.
        Assert.Equal(6, Object.FindObjectsOfType<ColourDish>()[0].transform.position.x, 3);
        Droplet("blue", 300, -20);
        Assert.Contains("dish: blue\n", Scene.Play("2 LeftShift"));
        // The blue droplet near (300, −20) stops the red beam, so the end lies between x 200 and
        // 310.
        Assert.InRange(Beams("red").Single().end.x, 200, 310);
        Scene.Play("100 MouseY=10");
        // The tilt is held at 3 however far the mouse is moved.
        Assert.Equal(3, MouseLook.rotationY);
        // 0.0523 matches the sine of 3 degrees, the forward tilt of the detector's camera.
        Assert.Equal(0.0523f, Object.FindObjectsOfType<PlayerDetector>()[0].cam.transform.TransformDirection(Vector3.forward).y, 3);
    }
}
