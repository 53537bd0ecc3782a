using System.Runtime.CompilerServices;

// The tests reach the legend builders, which are internal.
[assembly: InternalsVisibleTo("CubeBrowser.Tests")]
