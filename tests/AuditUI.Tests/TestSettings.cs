using Xunit;

// Mono's WinForms keeps one X11 connection: forms of two tests running side by side crash it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
