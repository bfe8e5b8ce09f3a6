using Xunit;

// The program's units keep their state in static fields: test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
