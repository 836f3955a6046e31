using Xunit;

// Windows Forms under Mono is not thread-safe, and the tests share the profile and the serial line.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
