using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("SelsaRen.Complete.Msvs")]
