/*
 * Defines the contract for database object collections. ReloadList fills the list for a selection
 * from a connection, ReloadMetadata loads details with status reporting, and Documenting writes
 * output into the files, help table of contents, index and glossary. Because the interface extends
 * IEnumerable, callers can iterate the members without knowing the concrete type.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;

    public interface IBaseCollection : IEnumerable
    {
        void Documenting(Options.DocOptions options, DocFiles files, StatusReporting status, ChmToc toc, ChmIndex index, Glossary glossary);
        void ReloadList(SelsaRen.Common.MsSQL.Db.MsSQLConnection db, Options.SelectionCollection objects);
        void ReloadMetadata(SelsaRen.Common.MsSQL.Db.MsSQLConnection db, Options.ObjectSelection objects, StatusReporting status);

        int Count { get; }

        string DocumentingString { get; }

        string ReloadingString { get; }

        SelsaRen.Common.Documenter.Controls.Classes.SqlVersion StartCompatibility { get; }

        ObjectType Type { get; }
    }
}
