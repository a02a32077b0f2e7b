// The autocomplete add-in (061) shows this library's icons and editor language through its resource classes.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelsaRen.Complete")]
[assembly: InternalsVisibleTo("SelsaRen.Refactor")]
