using UnityEngine;
using Xunit;

// The engine is static state: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest()
    {
        Engine.Reset();
    }
}
