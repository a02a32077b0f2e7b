namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// Indexes of the 16x16 images the rule engine names for object types and statements, in the
	/// order of the image list that shows them.
	/// </summary>
	public enum Png16
	{
		SERVER,
		DATABASE,
		FOLDER_CLOSE,
		BATCH,
		SCRIPT,
		SCRIPT_STATEMENT,
		ASSING_SCRIPT,
		INDEX,
		OBJECT_DATATYPE,
		OBJECT_FUNCTION,
		OBJECT_PROCEDURE,
		OBJECT_TABLE,
		OBJECT_TRIGGER,
		OBJECT_VIEW,
		SCRIPT_CURSOR_STATEMENT,
		SCRIPT_DELETE_STATEMENT,
		SCRIPT_ERROR_STATEMENT,
		SCRIPT_INSERT_STATEMENT,
		SCRIPT_MERGE_STATEMENT,
		SCRIPT_UPDATE_STATEMENT,
	}
}
