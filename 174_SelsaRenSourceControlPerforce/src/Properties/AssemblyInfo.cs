using System.Reflection;

// TempStorageManager names its folder after these two
[assembly: AssemblyCompany("SelsaRen")]
[assembly: AssemblyProduct("SelsaRen Source Control")]
