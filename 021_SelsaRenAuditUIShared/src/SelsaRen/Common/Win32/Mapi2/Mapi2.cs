using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.Win32.Mapi2
{
    /// <summary>
    /// Simple MAPI mail: collects "to" recipients and attachments and opens the
    /// default mail client's compose window through MAPISendMail (mapi32.dll, Windows only). Returns the MAPI
    /// result code (0 success, 1 user abort).
    /// </summary>
    public class Mapi2
    {
        private const int MAPI_TO = 1;
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;

        private readonly List<string> m_recipientsTo = new List<string>();
        private readonly List<string> m_attachments = new List<string>();

        public void AddRecipientTo(string email)
        {
            m_recipientsTo.Add(email);
        }

        public void AddAttachment(string fileName)
        {
            m_attachments.Add(fileName);
        }

        public ulong SendMailPopup(string subject, string body, IntPtr? parentWindow)
        {
            var message = new MapiMessage { subject = subject, noteText = body };
            int recipSize = Marshal.SizeOf(typeof(MapiRecipDesc));
            int fileSize = Marshal.SizeOf(typeof(MapiFileDesc));
            IntPtr recips = IntPtr.Zero, files = IntPtr.Zero;
            try
            {
                if (m_recipientsTo.Count > 0)
                {
                    recips = Marshal.AllocHGlobal(recipSize * m_recipientsTo.Count);
                    for (int i = 0; i < m_recipientsTo.Count; i++)
                        Marshal.StructureToPtr(new MapiRecipDesc { recipClass = MAPI_TO, name = m_recipientsTo[i] }, recips + i * recipSize, false);
                    message.recips = recips;
                    message.recipCount = m_recipientsTo.Count;
                }

                if (m_attachments.Count > 0)
                {
                    files = Marshal.AllocHGlobal(fileSize * m_attachments.Count);
                    for (int i = 0; i < m_attachments.Count; i++)
                        Marshal.StructureToPtr(new MapiFileDesc { position = -1, path = m_attachments[i], name = System.IO.Path.GetFileName(m_attachments[i]) }, files + i * fileSize, false);
                    message.files = files;
                    message.fileCount = m_attachments.Count;
                }

                return (ulong)MAPISendMail(IntPtr.Zero, parentWindow ?? IntPtr.Zero, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                if (recips != IntPtr.Zero)
                    Marshal.FreeHGlobal(recips);
                if (files != IntPtr.Zero)
                    Marshal.FreeHGlobal(files);
            }
        }

        [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
        private static extern int MAPISendMail(IntPtr session, IntPtr hwnd, MapiMessage message, int flags, int reserved);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class MapiMessage
        {
            public int reserved;
            public string subject;
            public string noteText;
            public string messageType;
            public string dateReceived;
            public string conversationID;
            public int flags;
            public IntPtr originator;
            public int recipCount;
            public IntPtr recips;
            public int fileCount;
            public IntPtr files;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiRecipDesc
        {
            public int reserved;
            public int recipClass;
            public string name;
            public string address;
            public int eIDSize;
            public IntPtr entryID;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct MapiFileDesc
        {
            public int reserved;
            public int flags;
            public int position;
            public string path;
            public string name;
            public IntPtr type;
        }
    }
}
