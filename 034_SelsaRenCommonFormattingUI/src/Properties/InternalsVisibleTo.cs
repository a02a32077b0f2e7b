// The autocomplete add-in (061) and the search add-in (111) show this library's icons, texts and editor language through its resource classes.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelsaRen.Complete")]
[assembly: InternalsVisibleTo("SelsaRen.Refactor")]
[assembly: InternalsVisibleTo("SelsaRen.Search.Addin")]
