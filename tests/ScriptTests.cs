/*
 * Checks the smaller game scripts one at a time: counting and winning in the collect game, the
 * fade-in, timed destruction, the spinners, water scrolling, the throwing arc with its preview
 * spheres, random picks and the ad component. Most tests load level 0, add a component to a new
 * GameObject, run frames through Host and then check Host.Scene, the recorded GUI drawings or the
 * transforms.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectTests
{
    [Fact]
    public void CollectingEveryTaggedObjectWins()
    {
        Collectioner ball = Example.Collect(3);
        Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
        Assert.Equal("3/3", UserInterface.Instance.LeftUpText);
        // The count is drawn as a label inside the top-left corner, within one default button
        // size.
        Assert.Contains(GUI.Drawn, d => d.Text == "3/3" && d.Rect.x < Interface.defaultButtonSizeX && d.Rect.y < Interface.defaultButtonSizeY);
        Assert.DoesNotContain(Host.Scene, o => o.tag == ball.ObjectTag);
    }

    [Fact]
    public void ACollisionCountsOnlyTaggedObjectsAndSpawnsTheExplosionThere()
    {
        List<GameObject> items = new List<GameObject>();
        // There is one tagged item, and with ShowInfo off no counter text is set, so LeftUpText
        // stays null.
        Collectioner ball = Example.BuildCollect(1, items);
        ball.ShowInfo = false;
        GameObject stone = new GameObject("Stone");
        Host.Frame(0.02f);
        // The untagged stone is ignored and stays in the scene; the tagged item is removed and an
        // explosion is spawned at its position.
        Host.Collide(ball.gameObject, stone);
        Host.Collide(ball.gameObject, items[0]);
        Host.Frame(0.02f);
        Assert.Equal(1, ball.CurrentCount);
        Assert.Contains(stone, Host.Scene);
        Assert.DoesNotContain(items[0], Host.Scene);
        Assert.True(Host.Scene.Single(o => o.name == "Explosion(Clone)").transform.position == items[0].transform.position);
        Assert.Null(UserInterface.Instance.LeftUpText);
    }
}

public class ScriptTests
{
    [Fact]
    public void TheScreenStartsBlackAndClearsWithinThreeSeconds()
    {
        Host.LoadLevel(0);
        new GameObject("Fade").AddComponent<FadeIn>();
        Host.Frame(0.02f);
        Texture2D black = (Texture2D)GUI.Drawn.Single().Image;
        // The first frame draws one full-width black texture that is almost opaque.
        Assert.True(GUI.Drawn.Single().Rect.width == Interface.FullScreen.width && black.GetPixel(0, 0).a > 0.9f);
        Play.Frames(9);
        // After ten frames (0.2 s) the texture is still more than half opaque, after 100 frames (2
        // s) it is nearly clear, and by 150 frames (3 s) nothing is drawn.
        Assert.True(black.GetPixel(0, 0).a > 0.5f);
        Play.Frames(91);
        Assert.True(black.GetPixel(0, 0).a < 0.01f);
        Play.Frames(50);
        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void AnObjectIsDestroyedOnceItsLifeTimeHasPassed()
    {
        Host.LoadLevel(0);
        GameObject spark = new GameObject("Spark");
        spark.AddComponent<LifetimeDestroyer>().LifeTime = 0.1f;
        // After five frames (0.1 s) the spark with a 0.1 s lifetime is still in the scene, and
        // three frames later it is gone.
        Play.Frames(5);
        Assert.Contains(spark, Host.Scene);
        Play.Frames(3);
        Assert.DoesNotContain(spark, Host.Scene);
    }

    [Fact]
    public void ObjectsSpinAboutTheirPivotTheirBoundsCentreOrAnotherObject()
    {
        Host.LoadLevel(0);
        GameObject spinner = new GameObject("Spinner");
        spinner.transform.position = new Vector3(1, 0, 0);
        spinner.AddComponent<RotatorScript>().Speed = 90;
        GameObject planet = new GameObject("Planet");
        planet.transform.position = new Vector3(1, 0, 0);
        planet.AddComponent<Renderer>().bounds = new Bounds(Vector3.zero, Vector3.zero);
        planet.AddComponent<RotatorScript>().Speed = 90;
        planet.GetComponent<RotatorScript>().BoundsCenterMode = true;
        GameObject moon = new GameObject("Moon");
        moon.transform.position = new Vector3(2, 0, 0);
        RotateAroundScript orbit = moon.AddComponent<RotateAroundScript>();
        orbit.RotatePoint = spinner.transform;
        orbit.Speed = 90;
        // 50 frames make 1 s, which at 90 degrees per second is a quarter turn. The spinner turns
        // in place, the planet circles its bounds centre at the origin from (1,0,0) to (0,0,-1),
        // and the moon circles the spinner from one unit away and ends at (1,0,-1).
        Play.Frames(50);
        Assert.True(spinner.transform.position == new Vector3(1, 0, 0));
        Assert.True(spinner.transform.rotation * new Vector3(1, 0, 0) == new Vector3(0, 0, -1));
        Assert.True(planet.transform.position == new Vector3(0, 0, -1));
        Assert.True(moon.transform.position == new Vector3(1, 0, -1));
    }

    [Fact]
    public void TheWaterTextureScrollsEachPhysicsStep()
    {
        Host.LoadLevel(0);
        GameObject water = new GameObject("Water");
        Renderer renderer = water.AddComponent<Renderer>();
        water.AddComponent<WaterSimpleScript>().offestValue = new Vector2(0.25f, 0.5f);
        Play.Frames(3);
        // Three frames add the offset three times: 3 × 0.25 gives 0.75, and 3 × 0.5 gives 1.5.
        Assert.Equal(0.75f, renderer.material.mainTextureOffset.x);
        Assert.Equal(1.5f, renderer.material.mainTextureOffset.y);
    }

    [Fact]
    public void TheArcFollowsTheTargetAndItsPreviewSpreadsFromStartToTarget()
    {
        Host.LoadLevel(0);
        GameObject sphere = new GameObject("Sphere");
        sphere.SetActive(false);
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(4, 0, 0);
        SplineMove spline = new GameObject("Thrower").AddComponent<SplineMove>();
        spline.target = target.transform;
        spline.spherePrefab = sphere;
        spline.SpheresCount = 5;
        Host.Frame(0.02f);
        // With no start set, the arc runs from the origin to the target. Its midpoint is half way
        // along and lifted by a quarter of the distance: 1 for a target 4 away, and 2 for one 8
        // away.
        Assert.True(spline.curve.GetPoint(0.5f) == new Vector3(2, 1, 0));
        spline.ShowPreview();
        target.transform.position = new Vector3(8, 0, 0);
        Host.Frame(0.02f);
        Assert.True(spline.curve.GetPoint(0.5f) == new Vector3(4, 2, 0));
        Vector3[] spots = Host.Scene.Where(o => o.name == "Sphere(Clone)").Select(o => o.transform.position).ToArray();
        // Five spheres sit at curve points 0, 0.2 and so on up to 0.8.
        Assert.True(spots[0] == Vector3.zero && spots[4] == spline.curve.GetPoint(0.8f));
        spline.HidePreview();
        // Hiding moves the spheres to x −9999 instead of removing them.
        Assert.All(Host.Scene.Where(o => o.name == "Sphere(Clone)"), o => Assert.Equal(-9999, o.transform.position.x));
        GameObject hand = new GameObject("Hand");
        // Once a start object is set, the arc begins at its position.
        spline.start = hand.transform;
        hand.transform.position = new Vector3(0, 2, 0);
        Host.Frame(0.02f);
        Assert.True(spline.curve.GetPoint(0) == hand.transform.position);
    }

    [Fact]
    public void RandomPicksComeFromTheItemsAndAnIndexOutOfRangeGivesNull()
    {
        Host.LoadLevel(0);
        RandomFactory factory = new RandomFactory { Objects = new[] { new GameObject("A"), new GameObject("B") } };
        Assert.Contains(factory.GetRandom(), factory.Objects);
        // Indexes past either end give null.
        Assert.Null(factory.Get(2));
        Assert.Null(factory.Get(-1));
        Assert.Contains(new[] { 1, 2 }.Rnd(), new[] { 1, 2 });
        Assert.Contains(new List<int> { 3 }.Rnd(), new[] { 3 });
    }

    [Fact]
    public void TheAdPlaceholderRemovesItselfAtStart()
    {
        Host.LoadLevel(0);
        GameObject ad = new GameObject("Ad");
        ad.AddComponent<iAD>();
        Host.Frame(0.02f);
        // The ad component removes itself within the first frame.
        Assert.Null(ad.GetComponent<iAD>());
    }
}
