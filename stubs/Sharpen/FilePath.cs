// Stand-in for Sharpen (the Java runtime shim NGit is built on): the file path type only.
namespace Sharpen
{
	public class FilePath
	{
		private readonly string m_path;

		public FilePath(string path)
		{
			m_path = path;
		}

		public string GetPath()
		{
			return m_path;
		}

		public override string ToString()
		{
			return m_path;
		}
	}
}
