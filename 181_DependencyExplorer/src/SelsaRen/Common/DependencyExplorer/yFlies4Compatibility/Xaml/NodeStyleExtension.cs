/*
 * Declares an internal class whose only member is an empty parameterless constructor.
 */
namespace SelsaRen.Common.DependencyExplorer.yFlies4Compatibility.Xaml
{
	internal class NodeStyleExtension
	{
		#region Constructors

		public NodeStyleExtension()
		{
		}

			#endregion
	}
}
