// Lets the tests reach the menu numbering, the command lookup and the node parser, which the IDE host drives.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Extensibility.Tests")]
