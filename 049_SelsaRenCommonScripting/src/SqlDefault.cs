/*
 * Models a SQL default object; reserved defaults produce no create script, while dropping follows
 * SqlCommentedObject unchanged.
 */
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public class SqlDefault : SqlCommentedObject
    {
        bool isReserved = false;
        bool isBoundToUserDefinedType = false;

        internal SqlDefault() 
            : base ()
        {
            objectClass = SqlObjClass.Default;

            InitOrder();
        }

        public override string ObjectClassName
        {
            get
            {
                return "Default";
            }
        }

        public bool IsReserved
        {
            get { return this.isReserved; }
            set { this.isReserved = value; }
        }

        public bool IsBoundToUserDefinedType
        {
            get { return isBoundToUserDefinedType; }
            set { isBoundToUserDefinedType = value; }
        }

        /// <summary>
        /// IsReserved short-circuits with true and nothing written; only creation is skipped, since
        /// ScriptDrop is not overridden here.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            if (IsReserved)
                return true;
            return base.ScriptCreate(script);
        }
    }
}
