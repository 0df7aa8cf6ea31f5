using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time, each on an empty scene and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
    }
}
