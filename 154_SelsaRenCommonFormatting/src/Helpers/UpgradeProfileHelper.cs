/*
 * Rewrites an older formatting profile, held as XML, into the current layout by running a fixed
 * chain of dated migration steps over one document. The string, Stream and XmlReader overloads
 * convert their input to an XmlDocument through BackwardCompatibilityHelper. They upgrade a copy
 * of it and convert the result back. The private Upgrade picks a path prefix from the root element
 * name and hands that same list to the 201406, 201407 and 201601 steps in that order. Later steps
 * read option elements that earlier steps copy or rename, so the order matters.
 */
using SelsaRen.Common.Formatting.Exceptions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace SelsaRen.Common.Formatting.Helpers
{
	// SUMMARY
	//		This class is used to upgrade an old profile to the new Profile2 version

	/// <summary>
	/// Class used to load an upgraded profile2
	/// </summary>
	public static class UpgradeProfileHelper
	{
		#region Upgrade from string
		/// <summary>
		/// Upgrade existing profile to 'new' version format based on the XML file version
		/// </summary>
		/// <param name="oldProfile"></param>
		/// <returns>Converted profile version based on the old profile version</returns>
		public static string Upgrade(string oldProfile)
		{
			// Round trip for text input: the string is parsed into an XmlDocument, a copy of it is
			// upgraded, and the result is serialized back to a string.
			return BackwardCompatibilityHelper.XmlDocumentToString(Upgrade(BackwardCompatibilityHelper.StringToXmlDocument(oldProfile)));
		}
		#endregion

		#region Upgrade from Stream
		/// <summary>
		/// Upgrade existing profile to 'new' version format based on the XML file version
		/// </summary>
		/// <param name="oldProfile"></param>
		/// <returns>Converted profile version based on the old profile version</returns>
		public static Stream Upgrade(Stream oldProfile)
		{
			// Same round trip as the string overload; the upgraded document is returned as the
			// Stream that XmlDocumentToStream produces.
			return BackwardCompatibilityHelper.XmlDocumentToStream(Upgrade(BackwardCompatibilityHelper.StreamToXmlDocument(oldProfile)));
		}
		#endregion

		#region Upgrade from XmlReader
		/// <summary>
		/// Upgrade existing profile to 'new' version format based on the XML file version
		/// </summary>
		/// <param name="oldProfile"></param>
		/// <returns>Converted profile version based on the old profile version</returns>
		public static Stream Upgrade(XmlReader oldProfile)
		{
			// The reader is consumed into an XmlDocument first; the result is a Stream, not an
			// XmlReader, so callers that need a reader must wrap it again.
			return BackwardCompatibilityHelper.XmlDocumentToStream(Upgrade(BackwardCompatibilityHelper.XmlStreamReaderToXmlDocument(oldProfile)));
		}
		#endregion

		#region Upgrade from XmlDocument
		/// <summary>
		/// Upgrade existing profile to 'new' version format based on the XML file version
		/// </summary>
		/// <param name="oldProfile">Old profile</param>
		/// <returns>Converted profile version based on the old profile version</returns>
		public static XmlDocument Upgrade(XmlDocument oldProfile)
		{
			// The upgrade works on a copy loaded from the input's markup, so the caller's
			// XmlDocument keeps its content and only the returned document carries the changes.
			XmlDocument result = new XmlDocument();
			result.LoadXml(oldProfile.OuterXml);

			// result is passed by ref, so whatever document the step chain leaves in this variable
			// is the one returned.
			Upgrade(ref result);

			return result;
		}

		#region Define copy options

		/// <summary>
		/// Copies the per-type parenthesis settings from the ParenthesisTypeOptions element typed
		/// oldParenthesisType to the one typed newParenthesisType, both under
		/// path/ParenthesisOptions. Fresh lists are built from path so the shared prefix used by
		/// every other step is not extended. Example: prefix [FormattingOptionsPublic] with General
		/// and Definitions gives the source
		/// FormattingOptionsPublic/ParenthesisOptions/ParenthesisTypeOptions with type General, and
		/// the same target with type Definitions.
		/// </summary>
		private static void CopyNewParenthesisOptions201407(ref XmlDocument oldProfile, List<AxXmlNode> path, string oldParenthesisType, string newParenthesisType)
		{
			List<AxXmlNode> oldParenthesisTypePath = new List<AxXmlNode>();
			oldParenthesisTypePath.AddRange(path);
			oldParenthesisTypePath.Add(new AxXmlNode("ParenthesisOptions"));
			oldParenthesisTypePath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type",oldParenthesisType) }));

			List<AxXmlNode> newParenthesisTypePath = new List<AxXmlNode>();
			newParenthesisTypePath.AddRange(path);
			newParenthesisTypePath.Add(new AxXmlNode("ParenthesisOptions"));
			newParenthesisTypePath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type",newParenthesisType) }));

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisMoveToNewLineOnOff", newParenthesisTypePath, "OpeningParenthesisMoveToNewLineOnOff");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisNewLineIndentType", newParenthesisTypePath, "OpeningParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisMoveToNewLineIndentSize", newParenthesisTypePath, "OpeningParenthesisMoveToNewLineIndentSize");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisMoveToNewLineOnOff", newParenthesisTypePath, "ClosingParenthesisMoveToNewLineOnOff");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisNewLineIndentType", newParenthesisTypePath, "ClosingParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisMoveToNewLineIndentSize", newParenthesisTypePath, "ClosingParenthesisMoveToNewLineIndentSize");

			// Only the two spacing options change name in this copy: the General prefix is dropped
			// in the target element.
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "GeneralAddSpaceInsideParenthesis", newParenthesisTypePath, "AddSpaceInsideParenthesis");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "GeneralAddSpaceOutsideParenthesis", newParenthesisTypePath, "AddSpaceOutsideParenthesis");
		}

		/// <summary>
		/// Same source-to-target copy as the 201407 version, with a larger option set: it also
		/// carries FormatParenthesisOnOff, the three CodeBetweenParenthesis options and
		/// DontMoveToNewLineIfNoNewLinesInBetween, and reads the spacing options under their
		/// unprefixed names.
		/// </summary>
		private static void CopyNewParenthesisOptions201601(ref XmlDocument oldProfile, List<AxXmlNode> path, string oldParenthesisType, string newParenthesisType)
		{
			List<AxXmlNode> oldParenthesisTypePath = new List<AxXmlNode>();
			oldParenthesisTypePath.AddRange(path);
			oldParenthesisTypePath.Add(new AxXmlNode("ParenthesisOptions"));
			oldParenthesisTypePath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", oldParenthesisType) }));

			List<AxXmlNode> newParenthesisTypePath = new List<AxXmlNode>();
			newParenthesisTypePath.AddRange(path);
			newParenthesisTypePath.Add(new AxXmlNode("ParenthesisOptions"));
			newParenthesisTypePath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", newParenthesisType) }));

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "FormatParenthesisOnOff", newParenthesisTypePath, "FormatParenthesisOnOff");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisMoveToNewLineOnOff", newParenthesisTypePath, "OpeningParenthesisMoveToNewLineOnOff");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisNewLineIndentType", newParenthesisTypePath, "OpeningParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "OpeningParenthesisMoveToNewLineIndentSize", newParenthesisTypePath, "OpeningParenthesisMoveToNewLineIndentSize");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisMoveToNewLineOnOff", newParenthesisTypePath, "ClosingParenthesisMoveToNewLineOnOff");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisNewLineIndentType", newParenthesisTypePath, "ClosingParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "ClosingParenthesisMoveToNewLineIndentSize", newParenthesisTypePath, "ClosingParenthesisMoveToNewLineIndentSize");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "CodeBetweenParenthesisMoveToNewLineOnOff", newParenthesisTypePath, "CodeBetweenParenthesisMoveToNewLineOnOff");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "CodeBetweenParenthesisNewLineIndentType", newParenthesisTypePath, "CodeBetweenParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "CodeBetweenParenthesisMoveToNewLineIndentSize", newParenthesisTypePath, "CodeBetweenParenthesisMoveToNewLineIndentSize");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "AddSpaceInsideParenthesis", newParenthesisTypePath, "AddSpaceInsideParenthesis");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "AddSpaceOutsideParenthesis", newParenthesisTypePath, "AddSpaceOutsideParenthesis");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, oldParenthesisTypePath, "DontMoveToNewLineIfNoNewLinesInBetween", newParenthesisTypePath, "DontMoveToNewLineIfNoNewLinesInBetween");
		}

		/// <summary>
		/// Spreads the GeneralAddSpaceInsideParenthesis and GeneralAddSpaceOutsideParenthesis
		/// options, read directly under path, into the ParenthesisTypeOptions element of the given
		/// type, so each type receives the same spacing values.
		/// </summary>
		private static void CopySpacingOptions201407(ref XmlDocument oldProfile, List<AxXmlNode> path, string type)
		{
			List<AxXmlNode> parenthesisPath = new List<AxXmlNode>();
			parenthesisPath.AddRange(path);
			parenthesisPath.Add(new AxXmlNode("ParenthesisOptions"));
			parenthesisPath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", type) }));

			// The source is read directly under the prefix, while the target is inside the type
			// element.
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralAddSpaceInsideParenthesis",
				parenthesisPath, "AddSpaceInsideParenthesis");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralAddSpaceOutsideParenthesis",
				parenthesisPath, "AddSpaceOutsideParenthesis");
		}

		/// <summary>
		/// Forces MultiRowValues list formatting and the between-parenthesis line break from true
		/// to false. It runs last in the 201601 step, so it acts on the values that the same step
		/// has just copied into the list and parenthesis elements.
		/// </summary>
		private static void DisableDepricated(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// Formatting for generic lists got removed and now disabled by 'default'
			List<AxXmlNode> listFormattingTypePath = new List<AxXmlNode>();
			// A new list is built from path so appending ListOptions does not change the shared
			// prefix.
			listFormattingTypePath.AddRange(path);
			listFormattingTypePath.Add(new AxXmlNode("ListOptions"));
			listFormattingTypePath.Add(new AxXmlNode("ListFormattingOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "MultiRowValues") }));

			// Only a value of true is switched to false. This element holds the value that
			// UpgradeSpecificLists201601 copied from ValueListsFormatList. The Values type, which
			// got the same value, is not changed here.
			BackwardCompatibilityHelper.ReplaceValue(ref oldProfile, listFormattingTypePath,
				"FormatList", "true", "false");

			// Code formatting within parenthesis got removed and now set to false by 'default'
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Columns");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Values");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "WhereInValues");

			DisableParenthesisCodeFormatting(ref oldProfile, path, "Nothing");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Parameters");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Assignments");

			DisableParenthesisCodeFormatting(ref oldProfile, path, "Arithmetic");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Comparison");
			DisableParenthesisCodeFormatting(ref oldProfile, path, "Logical");
		}

		/// <summary>
		/// Sets CodeBetweenParenthesisMoveToNewLineOnOff from true to false inside one type's
		/// ParenthesisTypeOptions element. Nine types are passed in by DisableDepricated.
		/// NestedSelect is not among them, so the value the 201407 step copied from
		/// QueriesNestedQueriesPlaceFirstNestedSelectOnNewLine is kept.
		/// </summary>
		private static void DisableParenthesisCodeFormatting(ref XmlDocument oldProfile, List<AxXmlNode> path, string parenthesisType)
		{
			List<AxXmlNode> parenthesisPath = new List<AxXmlNode>();
			parenthesisPath.AddRange(path);
			parenthesisPath.Add(new AxXmlNode("ParenthesisOptions"));
			parenthesisPath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", parenthesisType) }));

			BackwardCompatibilityHelper.ReplaceValue(ref oldProfile, parenthesisPath,
				"CodeBetweenParenthesisMoveToNewLineOnOff", "true", "false");
		}

		/// <summary>
		/// Replaces the ParenthesisTypeOptions element matched by type Data with one typed Lists,
		/// and the one typed General with one typed Assignments.
		/// </summary>
		private static void ReplaceOldTags201407(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// The list constructor copies path, which has the same effect as AddRange in the other
			// helpers: the shared prefix stays unchanged.
			List<AxXmlNode> parenthesisPath = new List<AxXmlNode>(path);
			parenthesisPath.Add(new AxXmlNode("ParenthesisOptions"));

			BackwardCompatibilityHelper.ReplaceTag(ref oldProfile, parenthesisPath, 
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Data") }),
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Lists") }));

			// This rename runs after CopyNewParenthesisOptions201407 has read the General element,
			// so that copy still finds its source under the old type.
			BackwardCompatibilityHelper.ReplaceTag(ref oldProfile, parenthesisPath, 
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "General") }),
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Assignments") }));
		}

		/// <summary>
		/// Upgrades the two join indent options whose Fixed value maps to a separate flag. A value
		/// of Fixed adds a FixedIndent option set to true and then sets the indent type to an
		/// alignment value.
		/// </summary>
		private static void UpdateToNewJoinOptions201601(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// The second call of each pair writes the very option both calls test, so it comes
			// after the call that adds the flag. Example: JoinsPlaceOnKeywordIndentType=Fixed
			// yields JoinsPlaceOnKeywordFixedIndent=true, then
			// JoinsPlaceOnKeywordIndentType=AlignWithBeginningOfPreviousKeyword.
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceOnKeywordIndentType", "Fixed", "JoinsPlaceOnKeywordFixedIndent", "true");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceOnKeywordIndentType", "Fixed", "JoinsPlaceOnKeywordIndentType", "AlignWithBeginningOfPreviousKeyword");

			// Same pattern for nested join statements, whose new indent type is
			// AlignWithPreviousJoinKeyword.
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceNestedJoinStatementsIndentType", "Fixed", "JoinsPlaceNestedJoinStatementsFixedIndent", "true");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceNestedJoinStatementsIndentType", "Fixed", "JoinsPlaceNestedJoinStatementsIndentType", "AlignWithPreviousJoinKeyword");
		}

		private static void Upgrade(ref XmlDocument oldProfile)
		{
			try
			{
				// path is the prefix of elements from the root down to the formatting options. The
				// helpers in this class append only to copies of it.
				List<AxXmlNode> path = new List<AxXmlNode>();

				// The root element name decides the prefix. SelsaRenRefactor gives
				// PublicOptions/FormattingOptionsPublic, PublicOptions gives
				// FormattingOptionsPublic, and FormatOptionsProfile2 leaves the prefix empty.
				if (StringUtility.Compare(oldProfile.DocumentElement.Name, "SelsaRenRefactor", true) == 0)
				{
					path.Add(new AxXmlNode("PublicOptions"));
					path.Add(new AxXmlNode("FormattingOptionsPublic"));
				}
				else if (StringUtility.Compare(oldProfile.DocumentElement.Name, "PublicOptions", true) == 0)
				{
					path.Add(new AxXmlNode("FormattingOptionsPublic"));
				}
				else if (StringUtility.Compare(oldProfile.DocumentElement.Name, "FormatOptionsProfile2", true) == 0)
				{
				}
				else
				{
					// Any other root returns without error and without running a step, so such a
					// document comes back with its content as it was.
					return;
				}

				// The steps run oldest first, and each relies on elements the earlier ones
				// produce. For example, 201406 writes the General parenthesis element, which
				// 201407 then copies and renames.
				UpgradeTo201406(ref oldProfile, path);
				UpgradeTo201407(ref oldProfile, path);
				UpgradeTo201601(ref oldProfile, path);
			}
			catch (Exception ex)
			{
				// Failures are logged, then rethrown with a bare throw, which keeps the original
				// stack trace. The caller still receives the exception and gets no returned
				// document.
				FormattingLogger.Instance.Info("Exception thrown by UpgradeProfileHelper");
				FormattingLogger.Instance.Exception(ex);

				throw;
			}
		}

		#endregion

		#region Define upgrade functions

		/// <summary>
		/// Maps the single JoinsJoinKeywordPlacement choice onto separate keyword and object
		/// options. For each of AfterFirstTable, BeforeSecondTable and OnSeparateLine, three new
		/// options with fixed values are added, conditioned on the old option having that value.
		/// Three JoinsPlaceJoinObject options are then copied under JoinsPlaceJoinKeyword names.
		/// </summary>
		private static void UpgradeFormatJoin201406(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// JoinsJoinKeywordPlacement = AfterFirstTable
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "AfterFirstTable", "JoinsPlaceJoinKeywordOnNewLine", "false");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "AfterFirstTable", "JoinsPlaceJoinObjectOnNewLine2", "true");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "AfterFirstTable", "JoinsPlaceJoinObjectIndent2", "false");

			// JoinsJoinKeywordPlacement = BeforeSecondTable
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "BeforeSecondTable", "JoinsPlaceJoinKeywordOnNewLine", "false");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "BeforeSecondTable", "JoinsJoinKeywordAlignment", "AlignWithTable");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "BeforeSecondTable", "JoinsPlaceJoinObjectOnNewLine2", "false");

			// JoinsJoinKeywordPlacement = OnSeparateLine
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "OnSeparateLine", "JoinsPlaceJoinKeywordOnNewLine", "true");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "OnSeparateLine", "JoinsJoinKeywordAlignment", "AlignWithTable");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "JoinsJoinKeywordPlacement", "OnSeparateLine", "JoinsPlaceJoinObjectOnNewLine2", "true");

			// Rename old option to new option
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceJoinObjectOnNewLine", "JoinsPlaceJoinKeywordOnNewLine");
			// The copy just above writes JoinsPlaceJoinKeywordOnNewLine, which the placement
			// mapping also sets, and it runs after that mapping.
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceJoinObjectIndent", "JoinsPlaceJoinKeywordIndent");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "JoinsPlaceJoinObjectFixedIndentSize", "JoinsPlaceJoinKeywordFixedIndentSize");
		}

		/// <summary>
		/// Moves to the per-type parenthesis layout in a fixed order. The General element is copied
		/// to Definitions, and the flat nested-query options go into a NestedSelect element. Data
		/// and General are then renamed to Lists and Assignments. Only after the renames is the
		/// flat spacing spread over eight types, so the renamed elements receive it too.
		/// </summary>
		private static void UpgradeNewParenthesisFormatting201407(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// Paranthesis options are now defined by the type
			CopyNewParenthesisOptions201407(ref oldProfile, path, "General", "Definitions");

			// The NestedSelect element path is built once and is the target of all the
			// nested-query copies below.
			List<AxXmlNode> nestedPath = new List<AxXmlNode>();
			nestedPath.AddRange(path);
			nestedPath.Add(new AxXmlNode("ParenthesisOptions"));
			nestedPath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "NestedSelect") }));

			// Move nested query options to the nested select parenthesis options
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "QueriesFormatNestedSelectStatements", 
				nestedPath, "FormatParenthesisOnOff");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesFormatParenthesis", 
				nestedPath, "OpeningParenthesisMoveToNewLineOnOff");
			// The single old QueriesNestedQueriesFormatParenthesis flag feeds both the opening and
			// the closing parenthesis options.
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesFormatParenthesis", 
				nestedPath, "ClosingParenthesisMoveToNewLineOnOff");

			// The first-nested-select options are stored as the CodeBetweenParenthesis options of
			// the NestedSelect type.
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesPlaceFirstNestedSelectFixedIndentSize",
				nestedPath, "CodeBetweenParenthesisMoveToNewLineIndentSize");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesPlaceFirstNestedSelectOnNewLine",
				nestedPath, "CodeBetweenParenthesisMoveToNewLineOnOff");

			// Copy changed options
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesPlaceFirstNestedSelectIndentType", "Fixed",
				"CodeBetweenParenthesisNewLineIndentType", "Fixed");
			// Indent types are translated one value at a time, each call conditioned on one old
			// value. Fixed and AlignWithKeyword keep their names, while SamePosition becomes
			// PlaceAtSamePosition in the next call.
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesPlaceFirstNestedSelectIndentType", "AlignWithKeyword",
				"CodeBetweenParenthesisNewLineIndentType", "AlignWithKeyword");
			BackwardCompatibilityHelper.AddNewOptionIfOldExcists(ref oldProfile, path, "QueriesNestedQueriesPlaceFirstNestedSelectIndentType", "SamePosition",
				"CodeBetweenParenthesisNewLineIndentType", "PlaceAtSamePosition");

			// Clean up unused and replaced tags
			ReplaceOldTags201407(ref oldProfile, path);

			// Copy option to new spacing options
			CopySpacingOptions201407(ref oldProfile, path, "Nothing");
			// These calls follow ReplaceOldTags201407, so the spacing lands in the elements now
			// typed Lists and Assignments rather than Data and General.
			CopySpacingOptions201407(ref oldProfile, path, "Lists");
			CopySpacingOptions201407(ref oldProfile, path, "Definitions");
			CopySpacingOptions201407(ref oldProfile, path, "Assignments");
			CopySpacingOptions201407(ref oldProfile, path, "Arithmetic");
			CopySpacingOptions201407(ref oldProfile, path, "Comparison");
			CopySpacingOptions201407(ref oldProfile, path, "Logical");
			CopySpacingOptions201407(ref oldProfile, path, "NestedSelect");
		}

		/// <summary>
		/// Replaces the join statement indent type value PlaceAtSamePosition with
		/// AlignWithPreviousKeyword; other values pass through.
		/// </summary>
		private static void UpgradeObsoleteJoinPlaceAtSamePosition201407(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			BackwardCompatibilityHelper.ReplaceValue(ref oldProfile, path,
				"JoinsJoinStatementsIndentType", "PlaceAtSamePosition", "AlignWithPreviousKeyword");
		}

		/// <summary>
		/// Moves the six flat General opening and closing parenthesis options into a
		/// ParenthesisTypeOptions element of type General. That is the element the 201407 step
		/// later copies to Definitions and renames to Assignments.
		/// </summary>
		private static void UpgradeSeparateParenthesisSettings201406(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			List<AxXmlNode> parenthesisPath = new List<AxXmlNode>();
			parenthesisPath.AddRange(path);
			parenthesisPath.Add(new AxXmlNode("ParenthesisOptions"));
			parenthesisPath.Add(new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "General") }));

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralMoveOpeningParenthesisToNewLine", parenthesisPath, "OpeningParenthesisMoveToNewLineOnOff");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralOpeningParenthesisIndentType", parenthesisPath, "OpeningParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralOpeningParenthesisFixedIndentSize", parenthesisPath, "OpeningParenthesisMoveToNewLineIndentSize");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralMoveClosingParenthesisToNewLine", parenthesisPath, "ClosingParenthesisMoveToNewLineOnOff");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralClosingParenthesisIndentType", parenthesisPath, "ClosingParenthesisNewLineIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, "GeneralClosingParenthesisFixedIndentSize", parenthesisPath, "ClosingParenthesisMoveToNewLineIndentSize");
		}

		/// <summary>
		/// Moves the flat list options into one ListFormattingOptions element per list type. Each
		/// UpgradeToLists201601 call passes seven old option names in a fixed order: format, new
		/// line, indent type, indent size, each item on a separate line, comma position, and do not
		/// indent comma.
		/// </summary>
		private static void UpgradeSpecificLists201601(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			UpgradeToLists201601(ref oldProfile, path, "Columns"
				, "ListsColumnsFormatList"
				, "ListsColumnsFirstItemOnNewLine"
				, "ListsColumnsFirstItemIndentType"
				, "ListsColumnsFirstItemIndentSize"
				, "ListsColumnsSubsequentItemsOnNewLine"
				, "ListsColumnsCommaPosition"
				, "ListsColumnsDoNotIndentComma");

			// MultiRowValues and Values both read ValueListsFormatList, so one old flag sets
			// FormatList for both types. DisableDepricated later turns the MultiRowValues copy off
			// when it is true.
			UpgradeToLists201601(ref oldProfile, path, "MultiRowValues", "ValueListsFormatList"
				, "ValueListsPlaceRowValuesOnNewLine"
				, "ValueListsRowValuesFirstItemIndentType"
				, "ValueListsRowValuesFirstItemIndentSize"
				, "ValueListsPlaceEachRowOnNewLine"
				, "ValueListsRowValuesCommaPosition"
				, "ValueListsRowDoNotIndentComma");

			UpgradeToLists201601(ref oldProfile, path, "Values", "ValueListsFormatList"
				, "ValueListsPlaceListOnNewLine"
				, "ValueListsFirstItemIndentType"
				, "ValueListsFirstItemIndentSize"
				, "ValueListsPlaceEachValueOnNewLine"
				, "ValueListsRowCommaPosition"
				, "ValueListsDoNotIndentComma");

			UpgradeToLists201601(ref oldProfile, path, "Parameters"
				, "ListsParametersFormatList"
				, "ListsParametersFirstItemOnNewLine"
				, "ListsParametersFirstItemIndentType"
				, "ListsParametersFirstItemIndentSize"
				, "ListsParametersSubsequentItemsOnNewLine"
				, "ListsParametersCommaPosition"
				, "ListsParametersDoNotIndentComma");

			UpgradeToLists201601(ref oldProfile, path, "Variables"
				, "ListsVariablesFormatList"
				, "ListsVariablesFirstItemOnNewLine"
				, "ListsVariablesFirstItemIndentType"
				, "ListsVariablesFirstItemIndentSize"
				, "ListsVariablesSubsequentItemsOnNewLine"
				, "ListsVariablesCommaPosition"
				, "ListsVariablesDoNotIndentComma");

			UpgradeToLists201601(ref oldProfile, path, "WhereInValues"
				, "ListsWhereInValuesListFormatList"
				, "ListsWhereInValuesListFirstItemOnNewLine"
				, "ListsWhereInValuesListFirstItemIndentType"
				, "ListsWhereInValuesListFirstItemIndentSize"
				, "ListsWhereInValuesListSubsequentItemsOnNewLine"
				, "ListsWhereInValuesListCommaPosition"
				, "ListsWhereInValuesDoNotIndentComma");

			// The Assignments list type is filled from the ListsExecuteParameterList options.
			UpgradeToLists201601(ref oldProfile, path, "Assignments", "ListsExecuteParameterListFormatList"
				, "ListsExecuteParameterListFirstItemOnNewLine"
				, "ListsExecuteParameterListFirstItemIndentType"
				, "ListsExecuteParameterListFirstItemIndentSize"
				, "ListsExecuteParameterListSubsequentItemsOnNewLine"
				, "ListsExecuteParameterListCommaPosition"
				, "ListsExecuteParameterDoNotIndentComma");

			// The Tables list type takes the ListsFROMList options.
			UpgradeToLists201601(ref oldProfile, path, "Tables", "ListsFROMListFormatList"
				, "ListsFROMListFirstItemOnNewLine"
				, "ListsFROMListFirstItemIndentType"
				, "ListsFROMListFirstItemIndentSize"
				, "ListsFROMListSubsequentItemsOnNewLine"
				, "ListsFROMListCommaPosition"
				, "ListsFROMDoNotIndentComma");
		}

		/// <summary>
		/// First migration step: join keyword placement, then the move of the General parenthesis
		/// options into their own element.
		/// </summary>
		private static void UpgradeTo201406(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			UpgradeFormatJoin201406(ref oldProfile, path);
			UpgradeSeparateParenthesisSettings201406(ref oldProfile, path);
		}

		/// <summary>
		/// Second step; it reads the General parenthesis element targeted by UpgradeTo201406, so it
		/// must run after that step.
		/// </summary>
		private static void UpgradeTo201407(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			UpgradeObsoleteJoinPlaceAtSamePosition201407(ref oldProfile, path);
			UpgradeNewParenthesisFormatting201407(ref oldProfile, path);
		}

		/// <summary>
		/// Third step. DisableDepricated comes last because it resets values that the list and
		/// parenthesis upgrades before it have just copied.
		/// </summary>
		private static void UpgradeTo201601(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			UpdateToNewJoinOptions201601(ref oldProfile, path);
			// Reads the Lists and Definitions elements left by UpgradeTo201407 and renames them to
			// Columns and Parameters.
			UpgradeToParanthesis201601(ref oldProfile, path);
			// Flat list options move into ListFormattingOptions elements here, before
			// DisableDepricated edits the MultiRowValues one.
			UpgradeSpecificLists201601(ref oldProfile, path);
			DisableDepricated(ref oldProfile, path);
		}

		/// <summary>
		/// Copies the seven flat options named by the caller into
		/// path/ListOptions/ListFormattingOptions with type listType, giving each a fixed new name.
		/// Example: listType Columns with ListsColumnsFormatList moves that value to FormatList
		/// inside the Columns element.
		/// </summary>
		private static void UpgradeToLists201601(ref XmlDocument oldProfile, List<AxXmlNode> path, string listType, string formatList, string placeListOnNewLine, string firstItemIndentType, string firstItemIndentSize, string placeEachItemOnSeparateLine, string commaPosition, string foNotIndentComma)
		{
			List<AxXmlNode> listTypePath = new List<AxXmlNode>();
			listTypePath.AddRange(path);
			listTypePath.Add(new AxXmlNode("ListOptions"));
			listTypePath.Add(new AxXmlNode("ListFormattingOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", listType) }));

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, formatList, listTypePath, "FormatList");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, placeListOnNewLine, listTypePath, "PlaceListOnNewLine");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, firstItemIndentType, listTypePath, "FirstItemIndentType");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, firstItemIndentSize, listTypePath, "FirstItemIndentSize");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, placeEachItemOnSeparateLine, listTypePath, "PlaceEachItemOnSeparateLine");

			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, commaPosition, listTypePath, "CommaPosition");
			BackwardCompatibilityHelper.CopyOptionIfOldExcists(ref oldProfile, path, foNotIndentComma, listTypePath, "DoNotIndentComma");
		}

		/// <summary>
		/// Gives Values and WhereInValues their own copies of the Lists parenthesis settings, then
		/// renames Lists to Columns and Definitions to Parameters. The copies come first, so the
		/// Lists element is still found under its old type.
		/// </summary>
		private static void UpgradeToParanthesis201601(ref XmlDocument oldProfile, List<AxXmlNode> path)
		{
			// Paranthesis options are now defined by the type
			CopyNewParenthesisOptions201601(ref oldProfile, path, "Lists", "Values");
			CopyNewParenthesisOptions201601(ref oldProfile, path, "Lists", "WhereInValues");

			// Each rename builds its own copy of the prefix, which leaves the shared path list
			// unchanged.
			List<AxXmlNode> listsPath = new List<AxXmlNode>(path);
			listsPath.Add(new AxXmlNode("ParenthesisOptions"));

			BackwardCompatibilityHelper.ReplaceTag(ref oldProfile, listsPath,
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Lists") }),
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Columns") }));

			List<AxXmlNode> definitionsPath = new List<AxXmlNode>(path);
			definitionsPath.Add(new AxXmlNode("ParenthesisOptions"));

			BackwardCompatibilityHelper.ReplaceTag(ref oldProfile, definitionsPath,
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Definitions") }),
				new AxXmlNode("ParenthesisTypeOptions", new List<AxXmlAttribute> { new AxXmlAttribute("type", "Parameters") }));
		}

		#endregion
		#endregion
	}
}
