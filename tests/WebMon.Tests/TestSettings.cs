using Xunit;

// The tests share process-wide state (Mono's registry, the working folder, the X display, static settings of the
// libraries under test, loopback ports): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
