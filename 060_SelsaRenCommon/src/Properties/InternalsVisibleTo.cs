using System.Runtime.CompilerServices;

// the connect dialog shows this library's strings
[assembly: InternalsVisibleTo("SelsaRen.Common.MsSQL.UI")]
// the Defrag console's connection dialog shows 028's SQL Server data source editor
[assembly: InternalsVisibleTo("SelsaRen.Defrag.UI")]
// the Trigger project wizard's login step (130) holds 028's SQL Server data source editor
[assembly: InternalsVisibleTo("SharedUI")]
