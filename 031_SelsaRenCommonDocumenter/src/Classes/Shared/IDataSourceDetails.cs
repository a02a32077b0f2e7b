/*
 * Contract for a details view of one data source: callers fill four header texts, three
 * descriptions and a footer, and supply an image. They can reset the view with Clear or load it
 * from an MsSQLConnectionInfo.
 */
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.MsSQL.Db;
using System.Drawing;

namespace SelsaRen.Common.Documenter.Classes.Shared
{
    /// <summary>
    /// Represents an object that can be used as a template for creating a datasource details form.
    /// </summary>
    public interface IDataSourceDetails
    {
        string HeaderText
        {
            get;
            set;
        }

        string HeaderText1
        {
            get;
            set;
        }

        string HeaderText2
        {
            get;
            set;
        }

        string HeaderText3
        {
            get;
            set;
        }

        string Description1
        {
            get;
            set;
        }

        string Description2
        {
            get;
            set;
        }

        string Description3
        {
            get;
            set;
        }

        string FooterText
        {
            get;
            set;
        }

        /// <summary>
        /// This property is write-only, so callers can hand an image to the implementation but
        /// cannot read it back through this interface.
        /// </summary>
        Image DatasourceImage
        {
            set;
        }

        void Clear();

        void SetDatasource(MsSQLConnectionInfo dbi);
    }
}
