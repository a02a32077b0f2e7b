// The Simple MAPI mail helper the add-in's "send logs" command calls (recipient, attachments, the mail client's send dialog); MAPI32 is Windows-only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SelsaRen.Common.Win32.Mapi2
{
    public class Mapi2
    {
        private const int MAPI_LOGON_UI = 0x1;
        private const int MAPI_DIALOG = 0x8;
        private const int MAPI_TO = 1;

        private readonly List<string> m_recipients = new List<string>();
        private readonly List<string> m_attachments = new List<string>();

        public void AddRecipientTo(string address)
        {
            m_recipients.Add(address);
        }

        public void AddAttachment(string path)
        {
            m_attachments.Add(path);
        }

        /// <summary>
        /// Opens the mail client's send dialog with the message filled in; gives the MAPI result (0 on success).
        /// </summary>
        public ulong SendMailPopup(string subject, string body, IWin32Window owner)
        {
            var recipients = new List<MapiRecipDesc>();
            foreach (var address in m_recipients)
                recipients.Add(new MapiRecipDesc { recipClass = MAPI_TO, name = address, address = "SMTP:" + address });
            var files = new List<MapiFileDesc>();
            foreach (var path in m_attachments)
                files.Add(new MapiFileDesc { position = -1, path = path, name = Path.GetFileName(path) });

            var message = new MapiMessage { subject = subject, noteText = body };
            IntPtr recipientsPtr = ToArray(recipients, out message.recipCount);
            IntPtr filesPtr = ToArray(files, out message.fileCount);
            message.recips = recipientsPtr;
            message.files = filesPtr;
            try
            {
                IntPtr handle = owner == null ? IntPtr.Zero : owner.Handle;
                return (ulong)MAPISendMail(IntPtr.Zero, handle, message, MAPI_LOGON_UI | MAPI_DIALOG, 0);
            }
            finally
            {
                Free<MapiRecipDesc>(recipientsPtr, recipients.Count);
                Free<MapiFileDesc>(filesPtr, files.Count);
            }
        }

        private static IntPtr ToArray<T>(List<T> items, out int count)
        {
            count = items.Count;
            if (count == 0)
                return IntPtr.Zero;
            int size = Marshal.SizeOf(typeof(T));
            IntPtr block = Marshal.AllocHGlobal(size * count);
            for (int i = 0; i < count; i++)
                Marshal.StructureToPtr(items[i], new IntPtr(block.ToInt64() + i * size), false);
            return block;
        }

        private static void Free<T>(IntPtr block, int count)
        {
            if (block == IntPtr.Zero)
                return;
            int size = Marshal.SizeOf(typeof(T));
            for (int i = 0; i < count; i++)
                Marshal.DestroyStructure(new IntPtr(block.ToInt64() + i * size), typeof(T));
            Marshal.FreeHGlobal(block);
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
