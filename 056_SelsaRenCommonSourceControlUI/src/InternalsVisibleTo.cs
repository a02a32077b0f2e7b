// The source-control tests reach the linking wizard's internal classes.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SourceControl.Tests")]
// Gen B's presentation (121) builds gen B's linking wizard, whose files stand in this part's folder and read its texts.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("SelsaRen.SourceControl.Presentation")]
