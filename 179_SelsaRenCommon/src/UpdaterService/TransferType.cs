/*
 * Lists two transfer kinds, HTTP and XCopy; HTTP is the default value.
 */
namespace SelsaRen.Common.UpdaterService
{
	public enum TransferType
	{
		HTTP,
		XCopy
	}
}
