using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]
[assembly: Guid("be7c5cdc-bf69-4a3a-a91e-0fffe8619335")]



[assembly: AssemblyVersion("6.0.999.0")]
[assembly: AssemblyFileVersion("6.0.999.0")]
