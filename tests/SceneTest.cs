using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a cleared scene.
public abstract class SceneTest
{
    protected SceneTest() => Host.Clear();
}
