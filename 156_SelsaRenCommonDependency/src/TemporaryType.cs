/*
 * Temporary status of an object, with NonTemporary as zero, then temporary, global temporary and
 * internal.
 */
namespace SelsaRen.Common.Dependency
{
	internal enum TemporaryType : int
	{
		NonTemporary = 0,
		Temporary,
		GlobalTemporary,
		InternalObject
	}
}
