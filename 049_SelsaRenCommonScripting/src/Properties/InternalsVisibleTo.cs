using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelsaRen.Common.Formatting")]
