// Lets the tests reach the finder and the database state that the parser feeds.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Parser.Tests")]
