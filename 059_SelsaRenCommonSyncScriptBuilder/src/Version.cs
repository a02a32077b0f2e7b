using System.Reflection;

[assembly: AssemblyProduct("SelsaRen Generate Core")]
[assembly: AssemblyVersion("1.0.6.0")]
[assembly: AssemblyTrademark("SelsaRen Generate Core 1.0. ®")]
