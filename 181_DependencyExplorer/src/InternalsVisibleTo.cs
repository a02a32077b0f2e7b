// The console program (181_DependencyExplorer/Console) draws and exports graphs with the image exporter and the model
// members this assembly keeps internal, as the dependency explorer control does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SelsaRen.Common.DependencyExplorerConsole")]
