/*
 * Keeps a process-wide list of message ids already seen and stores it as XML in the application
 * data folder. The lazy singleton is built on first access and loads the file once.
 * AlreadyNotified adds each new id and rewrites the file at once, so a later run also treats that
 * id as seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.WebMessaging
{
    public class WebMessagesTracker
    {
        private string m_messagesFileName;
        /// <summary>
        /// The public getter and setter let XmlSerializer write and read this list; the private
        /// file name field is not written.
        /// </summary>
        public List<Guid> MessageList { get; set; } = new List<Guid>();

        private static readonly Lazy<WebMessagesTracker> s_instance = new Lazy<WebMessagesTracker>(Create);

        private WebMessagesTracker()
        {
            m_messagesFileName = Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "Messages.xml");
        }

        public static WebMessagesTracker Instance
        {
            get { return s_instance.Value; }
        }

        /// <summary>
        /// Returns false the first time an id is seen, after adding and saving it; any later call
        /// with the same id returns true and leaves the file untouched.
        /// </summary>
        public bool AlreadyNotified(Guid id)
        {
            if (!Instance.MessageList.Contains(id))
            {
                MessageList.Add(id);
                Save();
                return false;
            }

            return true;
        }

        public void CopyTo(WebMessagesTracker messages)
        {
            // Hands over the list object itself rather than its items, so both trackers then share
            // one list.
            messages.MessageList = MessageList;
        }

        public void Load()
        {
            if (!File.Exists(m_messagesFileName))
                return;

            using (var fs = new StreamReader(m_messagesFileName))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(WebMessagesTracker));

                    var debugOptionsResult = (WebMessagesTracker)serializer.Deserialize(fs);
                    // The file is read into a separate tracker, and only its list is carried into
                    // this instance.
                    debugOptionsResult.CopyTo(this);
                }
                catch (Exception ex)
                {
                    // An unreadable file is logged, and the list stays empty.
                    Logger.Exception(ex);
                }
            }
        }

        public void Save()
        {
            using (var fs = new StreamWriter(m_messagesFileName))
            {
                try
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(WebMessagesTracker));
                    serializer.Serialize(fs, this);
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                }
            }
        }

        private static WebMessagesTracker Create()
        {
            var messages = new WebMessagesTracker();
            messages.Load();
            return messages;
        }
    }
}
