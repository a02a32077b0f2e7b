using System.Runtime.CompilerServices;

// the Defrag console maps its context menus through this library's PopupMenuMapper
[assembly: InternalsVisibleTo("SelsaRen.Defrag.UI")]
