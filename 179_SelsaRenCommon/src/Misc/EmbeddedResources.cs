using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Misc
{
	public class EmbeddedResources
	{
		#region Constructors
		/// <summary>
		/// Private constructor to restrict users from instantiating this class since it is intended to be static
		/// </summary>
		private EmbeddedResources()
		{
		}
		#endregion Constructors
		#region Public static methods
        public static Stream GetEmbeddedResource(string resource)
        {
			// Reads from the assembly that called this method, not from this library.
			return Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
        }

		public static Stream GetCommonEmbeddedResource(string resource)
		{
			return Assembly.GetAssembly(typeof(EmbeddedResources)).GetManifestResourceStream(resource);
		}
		#endregion Public static methods
	}
}
