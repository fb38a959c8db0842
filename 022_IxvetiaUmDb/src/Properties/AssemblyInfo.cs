using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Ixvetia.UmDb.Tests")]
