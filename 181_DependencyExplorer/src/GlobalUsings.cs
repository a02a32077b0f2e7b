// The drawers of the older copy (src/DependencyExplorer) name the UI library's Classes namespace by its last part alone
// (Classes.HighDpi, Classes.ToolStripSelectedStyle), as a project-wide alias lets them.
global using Classes = SelsaRen.Common.UI.Classes;
