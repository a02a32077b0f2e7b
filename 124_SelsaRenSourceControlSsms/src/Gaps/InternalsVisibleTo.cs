// The source-control tests reach the add-in's internal comparison and metadata classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SourceControl.Tests")]
