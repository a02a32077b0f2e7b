using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Documenter.Tests")]
