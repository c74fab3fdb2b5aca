using Framework.Runtime;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    public FrameworkTests()
    {
        // xUnit builds a new instance for every test, and the engine state is static, so each test
        // starts from an unloaded scene.
        Host.UnloadScene();
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    [Fact]
    public void GameObjectExtensionsWalkTheHierarchy()
    {
        var root = new GameObject("Root");
        var child = Child(root, "Child");
        var grandChild = Child(child, "Grand child");

        // An int is taken as a layer index, while a LayerMask with only bit 3 set, 1 << 3 = 8, is
        // turned back into layer 3.
        root.SetLayerRecursively(5);
        Assert.Equal(5, grandChild.layer);
        root.SetLayerRecursively((LayerMask)(1 << 3));
        Assert.Equal(3, grandChild.layer);

        Assert.True(grandChild.IsDescendantOf(root));
        // An object counts as its own descendant.
        Assert.True(root.IsDescendantOf(root));
        Assert.False(root.IsDescendantOf(child));

        // Destruction is deferred, so the child is still listed until a frame runs; afterwards the
        // grandchild, destroyed with it, compares equal to null.
        root.DestroyChildren();
        Assert.Equal(1, root.transform.childCount);
        Host.RunFrame(0.1f);
        Assert.Equal(0, root.transform.childCount);
        Assert.True(grandChild == null);
    }

    [Fact]
    public void GameObjectExtensionsChangeOneObject()
    {
        var gameObject = new GameObject("Object");
        var camera = gameObject.GetOrAddComponent<Camera>();
        // A second call returns the existing component instead of adding another.
        Assert.Same(camera, gameObject.GetOrAddComponent<Camera>());
        Object.Destroy(camera);
        Host.RunFrame(0.1f);
        // Once the destroyed camera has been removed at the frame's end, the call adds a new, live
        // one.
        Assert.False(gameObject.GetOrAddComponent<Camera>() == null);

        gameObject.ToggleActive();
        Assert.False(gameObject.activeSelf);
        gameObject.ToggleActive();
        Assert.True(gameObject.activeSelf);

        gameObject.transform.localScale = new Vector3(2, 3, 4);
        // Only x changes sign: (2, 3, 4) becomes (-2, 3, 4), compared with the approximate Vector3
        // ==.
        gameObject.transform.FlipScaletoNegative();
        Assert.True(new Vector3(-2, 3, 4) == gameObject.transform.localScale);
    }

    [Fact]
    public void MathExtensionsCompareAndConvert()
    {
        var diagonal = new Vector3(0.3f, 0.3f, 0.3f);
        Assert.Equal(0f, diagonal.DotHalfAngle(diagonal));
        // The length of the second vector does not matter: (1,0,0) against (0,2,0) gives 90
        // degrees, to three decimals.
        Assert.Equal(90f, new Vector3(1, 0, 0).DotHalfAngle(new Vector3(0, 2, 0)), 3);

        // Parallel vectors pass even at threshold 0, while perpendicular ones fail at 0.5 and pass
        // at 1.
        Assert.True(new Vector3(1, 0, 0).DotTest(new Vector3(5, 0, 0), 0f));
        Assert.False(new Vector3(1, 0, 0).DotTest(new Vector3(0, 1, 0), 0.5f));
        Assert.True(new Vector2(1, 0).DotTest(new Vector2(0, 1), 1f));

        // A difference of exactly the tolerance, 0.5, does not count as equal, while 0.25 does.
        Assert.False(1f.IsApproximatelyEqual(1.5f, 0.5f));
        Assert.True(1f.IsApproximatelyEqual(1.25f, 0.5f));
        Assert.Equal((float)System.Math.PI, 180f.ToRadiants(), 5);
        Assert.Equal(90f, ((float)System.Math.PI / 2).ToDegrees(), 3);
    }

    [Fact]
    public void RotateTowardsStepsAtMostTheGivenDegrees()
    {
        var from = Quaternion.identity;
        var to = Quaternion.Euler(new Vector3(0, 90, 0));

        // A step of 30 degrees covers 30 of the 90 degrees to the target, and a step of 120 stops
        // on the target without overshooting.
        Assert.Equal(30f, Quaternion.Angle(from, from.RotateTowards(to, 30f)), 2);
        Assert.True(to == from.RotateTowards(to, 120f));
    }

    public class Keeper : SinglentonMono<Keeper> { }

    [Fact]
    public void SinglentonMonoKeepsOneInstanceUntilQuit()
    {
        // Two instances exist until the first frame runs, after which the second one's GameObject
        // is gone and the first is kept as the instance.
        var first = new GameObject("First").AddComponent<Keeper>();
        var second = new GameObject("Second").AddComponent<Keeper>();
        Host.RunFrame(0.1f);

        Assert.Same(first, Keeper.instance);
        Assert.True(second.gameObject == null);
        Assert.False(first.gameObject == null);

        // Quit sends OnApplicationQuit to every behaviour, after which the instance is cleared.
        Application.Quit();

        Assert.Null(Keeper.instance);
    }
}
