// The source-control tests reach the add-in's internal comparison and metadata classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SourceControl.Tests")]
// 125's package asks the add-in's ActivationManagerInstance before it hides the Activate menu item.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SelsaRen.SourceControl")]
