using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ixvetia.UmDb.Tests")]
[assembly: InternalsVisibleTo("Ixvetia.Standalone.Tests")]
