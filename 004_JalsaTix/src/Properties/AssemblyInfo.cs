using System.Runtime.CompilerServices;

// The placement of the galleries' elements is tested through ElementPositioner's internal (page, positioner) constructor.
[assembly: InternalsVisibleTo("JalsaTix.Printing.Pro.Desktop.Author.Tests")]
