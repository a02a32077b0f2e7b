using System.Runtime.CompilerServices;

// The parser tests build the data-object store directly.
[assembly: InternalsVisibleTo("Parser.Tests")]
