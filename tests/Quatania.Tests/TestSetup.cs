using Xunit;

// the tests share the CAD stand-in's current drawing and the files of bin/: one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]
