// The source-control tests reach the linking wizard's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SourceControl.Tests")]
