using SelsaRen.Enforce.SqlMetaData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Enforce.SqlScript
{
    /// <summary>
    /// A class that represents a Data Definition Language (DDL) statement in a SQL batch. 
    /// </summary>
    public abstract class DDLStatement: Statement
    {
        /// <summary>
        /// Name of the object of the current DDL statement.
        /// </summary>
        protected virtual string objectName => LazyLoadedObjectName();

        /// <summary>
        /// name of the schema or user owning that object.
        /// </summary>
        public virtual string Owner => LazyLoadedOwner();

        /// <summary>
        /// returns the object name including the owner.
        /// </summary>
        public string QualifiedName
        {
            get
            {
                // With an owner, e.g. dbo and func, the result is "[dbo].[func]"; without one it
                // is just "[func]".
                if (!String.IsNullOrEmpty(Owner))
                    return Owner.SquareQuoted() + "." + objectName.SquareQuoted();

                return objectName.SquareQuoted();
            }
        }

        internal abstract string el_specific_part_name { get; }

        protected DDLStatement(StatementBuilder builder)
           : base(builder)
        {
        }

        /// <summary>
        /// loads the object name i.e. name stripped from brackets or quotes
        /// </summary>
        /// <returns></returns>
        protected virtual string LazyLoadedObjectName()
        {
            // takes care of both for cases like CREATE FUNCTION dbo.func() and CREATE FUNCTION [dbo].[func]()
            System.Xml.XmlElement stick = this.Stick.SingleStick(".//object_name[not (ancestor::table_column_list)]");
            // Object names inside a table column list are excluded so that a column-list entry
            // cannot be taken for the object's name.
            string compllete_object_name = stick.Text();
            List<string> object_name_bases = new List<string>(stick.TextArray(".//object_name_base[not (ancestor::table_column_list)]"));
            // The last name part is the object itself: "dbo.func" gives "func". With no parts the
            // whole name text is used. SingleStick returning null makes this throw.
            string lv_objectName = object_name_bases.Count > 0 ? object_name_bases[object_name_bases.Count - 1] : compllete_object_name;
            return lv_objectName.Unbracket().Unquoted();
        }

        /// <summary>
        /// loads the object's owner i.e. it's schema or owner stripped from brackets or quotes
        /// </summary>
        /// <returns></returns>
        protected virtual string LazyLoadedOwner()
        {
            List<string> object_name_bases = new List<string>(Stick.TextArray(".//object_name/object_name_base[not (ancestor::table_column_list)]"));
            // The owner is the part before the last one, e.g. "db.dbo.t" gives "dbo". A
            // single-part name gives the empty string, so QualifiedName then omits the owner.
            return (object_name_bases.Count > 1 ? object_name_bases[object_name_bases.Count - 2] : "").Unbracket().Unquoted();
        }   
    }
}
