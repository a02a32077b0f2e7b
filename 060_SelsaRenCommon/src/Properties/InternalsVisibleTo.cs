using System.Runtime.CompilerServices;

// the connect dialog shows this library's strings
[assembly: InternalsVisibleTo("SelsaRen.Common.MsSQL.UI")]
