using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelsaRen.Common.Formatting")]
[assembly: InternalsVisibleTo("SelsaRen.SourceControl.Domain")]
[assembly: InternalsVisibleTo("SelsaRen.Complete")]
