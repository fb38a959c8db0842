using System.Runtime.CompilerServices;

// SplitTextArray is internal; its unit tests run from the test assembly.
[assembly: InternalsVisibleTo("Ixvetia.Translator.Tests")]
