// Stand-in for the Actipro SyntaxEditor events (not served on NuGet): the document's text changed, the selection moved (with the caret's line), a trigger activated.
namespace ActiproSoftware.SyntaxEditor
{
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

	public class DocumentModificationEventArgs : System.EventArgs
	{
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
