using System.Runtime.CompilerServices;

// the host service publishes the internal service contract
[assembly: InternalsVisibleTo("SelsaRen.Ssc.Host")]
