// Lets the tests reach the add-in's command methods, which the IDE host's menu drives.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Debug.Tests")]
