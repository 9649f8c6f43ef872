using Xunit;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
