using Xunit;

// The Unity stand-in is one static engine: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
