/*
 * Keeps a process-wide list of message Guids, saved as Messages.xml in the application data
 * folder, so each message is reported as new only once. The single instance is built lazily on
 * first access to Instance, and building it loads the saved list. AlreadyNotified records unseen
 * ids and saves the whole list at once. Errors raised while serializing or deserializing are
 * logged rather than thrown.
 */
namespace SelsaRen.Common.WebMessaging
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml.Serialization;

	using SelsaRen.Common.Logging;
	using SelsaRen.Common.Misc;


	public class WebMessagesTracker
	{
		private static readonly Lazy<WebMessagesTracker> s_instance = new Lazy<WebMessagesTracker>(Create);


		public List<Guid> MessageList
		{
			get;
			set;
		} = new List<Guid>();


		private string m_messagesFileName;


		private WebMessagesTracker()
		{
			m_messagesFileName = Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "Messages.xml");
		}


		public static WebMessagesTracker Instance
		{
			get { return s_instance.Value; }
		}


		public void CopyTo(WebMessagesTracker messages)
		{
			// Assigns the list reference rather than copying its elements, so both trackers then
			// share one list.
			messages.MessageList = this.MessageList;
		}


		public void Load()
		{
			if (!File.Exists(m_messagesFileName))
			{
				return;
			}

			using (StreamReader reader = new StreamReader(m_messagesFileName))
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(WebMessagesTracker));
					WebMessagesTracker fromXml = (WebMessagesTracker)serializer.Deserialize(reader);

					// The deserialized tracker is discarded and only its list is taken into this
					// one.
					fromXml.CopyTo(this);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}


		public void Save()
		{
			using (StreamWriter writer = new StreamWriter(m_messagesFileName))
			{
				try
				{
					XmlSerializer serializer = new XmlSerializer(typeof(WebMessagesTracker));

					serializer.Serialize(writer, this);
				}
				catch (Exception ex)
				{
					Logger.Exception(ex);
				}
			}
		}


		public bool AlreadyNotified(Guid id)
		{
			if (!Instance.MessageList.Contains(id))
			{
				MessageList.Add(id);
				// Saving on every new id means the record survives a restart.
				Save();
				return false;
			}
			else
			{
				return true;
			}
		}


		/// <summary>
		/// Lazy runs this once, on the first Instance access. A missing file leaves the list empty.
		/// </summary>
		private static WebMessagesTracker Create()
		{
			WebMessagesTracker messages = new WebMessagesTracker();
			messages.Load();

			return messages;
		}
	}
}
