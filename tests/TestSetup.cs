using Xunit;

// The host stand-in's state (its memory, the application, the hospice) is process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
