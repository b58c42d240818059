using Xunit;

// The programs' windows share one display connection under Mono, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
