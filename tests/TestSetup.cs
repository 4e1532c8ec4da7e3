using Xunit;

// The device stand-in runs one Android UI thread per process and the database path is process-wide:
// test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
