namespace SelsaRen.Common.Scripting {
/// <summary>
/// interface introduced because 2014 has property of native compiled
/// </summary>
	public interface ISql2014ModuleObject:ISql2012ModuleObject 
{
		/// <summary>
		/// True when the module is compiled natively.
		/// </summary>
		bool UsesNativeCompilation {get;set;}
	}
}
