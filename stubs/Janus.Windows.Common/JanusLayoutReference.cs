// Stand-in for the Janus layout reference (not served on NuGet): an object a stored layout names (here only kept).
namespace Janus.Windows.Common.Layouts
{
	public class JanusLayoutReference
	{
		public JanusLayoutReference(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }

		public object Instance { get; set; }
	}
}
