// Stand-in for the Actipro SyntaxEditor events (not served on NuGet): the document's text changed, the selection moved (with the caret's line), a trigger activated, a context menu requested.
namespace ActiproSoftware.SyntaxEditor
{
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

	public class DocumentModificationEventArgs : System.EventArgs
	{
	}

	public enum DocumentModificationType
	{
		InsertText,
		Typing,
		Paste,
		Delete
	}

	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

	public class SelectionEventArgs : System.EventArgs
	{
		internal SelectionEventArgs(DocumentPosition caretPosition)
		{
			DisplayCaretDocumentPosition = caretPosition;
		}

		public DocumentPosition DisplayCaretDocumentPosition { get; private set; }
	}

	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);

	public class ContextMenuRequestEventArgs : System.EventArgs
	{
		public ContextMenuRequestEventArgs(System.Drawing.Point menuLocation)
		{
			MenuLocation = menuLocation;
		}

		public System.Drawing.Point MenuLocation { get; private set; }
	}

	public class Trigger
	{
		public Trigger(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }
	}

	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

	public class TriggerEventArgs : System.EventArgs
	{
		public TriggerEventArgs(Trigger trigger)
		{
			Trigger = trigger;
		}

		public Trigger Trigger { get; private set; }
	}
}
