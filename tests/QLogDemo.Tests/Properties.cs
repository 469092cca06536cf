using Xunit;

// The form tests share one UI thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
