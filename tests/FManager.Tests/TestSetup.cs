using Xunit;

// The library keeps its stores in static fields, so test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
