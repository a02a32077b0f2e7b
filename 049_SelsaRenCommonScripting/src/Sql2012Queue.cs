/*
 * Extends the 2008 queue with a poison-message-handling flag. The flag is serialized and is
 * scripted as an extra queue option only when the target is SQL Server 2012 or later. File groups
 * it creates are the 2012 kind.
 */
using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012Queue
    /// </summary>
    public class Sql2012Queue : Sql2008Queue, ISql2012SchemaScopedObject
    {
        #region Fields

        /// <summary>
        /// holds is poison message handling enabled
        /// </summary>
        private bool is_poison_message_handling_enabled;

        #endregion Fields

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Queue()
        {
        }
        #endregion Construction

        #region Properties overrides

        /// <summary>
        /// Checks of poison message handling is enabled
        /// </summary>
        [XmlSerializable]
        public bool IsPoisonMessageHandlingEnabled
        {
            get
            {
                return is_poison_message_handling_enabled;
            }
            set
            {
                is_poison_message_handling_enabled = value;
            }
        }

        #endregion Properties overrides

        #region Methods overrides

        protected internal override void ScriptPoisonMessageHandling(StreamWriter script)
        {
            // Below Sql2012 nothing is written, so older targets get the base queue script without
            // this option.
            if (formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
            {
                // Starts with a comma so it follows a preceding option in the same statement. Then
                // come Formater.Cr and two Formater.Tab, and the flag renders as ON or OFF.
                script.Write(",{0}{1}{1}POISON_MESSAGE_HANDLING (STATUS = {2})", Formater.Cr, Formater.Tab, is_poison_message_handling_enabled ? "ON" : "OFF");
            }
        }

        #endregion Methods overrides
        internal override Sql2005FileGroup CreateFileGroup() => new Sql2012FileGroup();
    }
}
