using Xunit;

// The screens share one application's open forms, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
