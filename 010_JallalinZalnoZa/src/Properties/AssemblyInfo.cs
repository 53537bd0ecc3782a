using System.Runtime.CompilerServices;

// The tests drive the start-up loader, the design libraries and other internal classes.
[assembly: InternalsVisibleTo("CubeBrowser.Tests")]
