using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared
{
    /// <summary>
    /// Static holder of the built-in activation keys; the static constructor fills the list once,
    /// before any caller can reach it.
    /// </summary>
    public static class ComplyComputedKeys
    {

        /// <summary>
        /// Only the static constructor fills this list. Callers receive the stored arrays
        /// themselves, so writing into a returned array changes that key for every later caller.
        /// </summary>
        static List<byte[]> m_computedKeys;

        /// <summary>
        /// Which entry is returned can differ from call to call, so callers must not expect the
        /// same key twice.
        /// </summary>
        public static byte[] GetComputedKey()
        {
            Random random = new Random();
            int index = random.Next(m_computedKeys.Count - 1);
            return m_computedKeys[index];
        }

        static ComplyComputedKeys()
        {
            // Insertion order fixes each key's index in the list.
            m_computedKeys = new List<byte[]>();
            
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
            m_computedKeys.Add(new byte[] { 0x00 /* key placeholder */ });
        }
    }
}
