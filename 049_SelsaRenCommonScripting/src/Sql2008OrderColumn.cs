/*
 * Holds one ordering column, with its name, id and sort direction, as an XML-serializable
 * subobject that writes no script of its own. Its create, alter and drop all succeed without
 * writing, and its text form is the column name followed by ASC or DESC.
 */
using System.IO;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Microsoft SQL 2008 Order Column object for partitioning table by columns as all columns in schema
	/// </summary>
	public class Sql2008OrderColumn : SqlSubObject
	{
        #region Const

        public const string CLASS_NAME = "OrderColumn";

        #endregion

        #region Fields

        private int id = 0;
        /// <summary>
        /// False means ascending; ToString turns the flag into ASC or DESC.
        /// </summary>
        private bool decending = false;

		#endregion

		#region Properties

        [XmlSerializable]
        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        [XmlSerializable]
        public bool Descending
        {
            get { return decending; }
            set { decending = value;}
        }

        /// <summary>
        /// Sql2008OrderColumn's class name
        /// </summary>
        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }

        #endregion

        #region Database Operation

        /// <summary>
        /// Writes nothing and reports success, like ScriptAlter and ScriptDrop below.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            return true;
        }

        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            return true;
        }

        /// <summary>
        /// Example: a column named Col with Descending set gives "Col DESC".
        /// </summary>
        public override string ToString()
        {
            string sOrder = "ASC";
            if (this.decending)
                sOrder = "DESC";
            
            return Name + " " + sOrder;
        }
        #endregion
    }
}
