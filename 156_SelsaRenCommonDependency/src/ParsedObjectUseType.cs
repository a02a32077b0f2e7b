/*
 * Marks how a parsed object is used: not at all, created, altered, or as a field.
 */
using SelsaRen.Common.Dependency.Comparers;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency {
	internal enum ParsedObjectUseType {
		none,
		create,
		alter,
		field
	}
}
