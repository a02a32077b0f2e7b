namespace SelsaRen.Common.DependencyViewer.Shared
{
	public enum ImageFormat
	{
		BMP,
		GIF,
		JPEG,
		PNG
	}
}
