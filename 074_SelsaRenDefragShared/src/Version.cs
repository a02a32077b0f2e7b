using System.Reflection;

[assembly: AssemblyVersion("2019.2.211.0")]
[assembly: AssemblyFileVersion("2019.2.211.0")]
