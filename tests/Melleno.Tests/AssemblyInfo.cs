using Xunit;

// Xamarin.Forms keeps its platform, application and navigation in static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
