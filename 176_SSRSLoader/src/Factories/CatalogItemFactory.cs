/*
 * Builds the concrete catalog item for either a local file-system path or a SOAP catalog item from
 * one of three service versions (2005, 2006, 2010). Each source has two overloads, one for a
 * top-level item and one that also receives a parent item. Local paths are classified by directory
 * attribute and then by file extension. SOAP kernels are classified by the type-check extension
 * methods. A path or kernel that matches nothing is logged and rethrown as a typed exception.
 */
using SelsaRen.Common.Logging;
using SSRSLoader.CatalogItems;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.IO;

namespace SSRSLoader.Factories
{
    internal static class CatalogItemFactory
    {
        /// <summary>
        /// Classifies a local path: directories become folders, and files are matched by extension.
        /// </summary>
        public static CatalogItemBase Construct(string path, Context context)
        {
            // The directory test runs first because folders have no extension to switch on; it
            // reads the file attributes, so a path that does not exist throws here.
            if (CatalogItemLocalPathHelper.IsDirectory(path))
                return new Folder(path, context);

            // Path.GetExtension returns the extension with its leading dot, and a C# string switch
            // compares exactly, so an extension in different letter case falls through to the
            // default branch.
            switch (Path.GetExtension(path))
            {
                case DefinitionHelper.FileExtension.DATA_SOURCE:
                    // Local files produce DataSourceLocal, while the SOAP overloads produce
                    // DataSourceSoap for the same kind of item.
                    return new DataSourceLocal(path, context);

                case DefinitionHelper.FileExtension.SHARED_DATA_SET:
                    return new SharedDataSet(path, context);

                case DefinitionHelper.FileExtension.REPORT:
                    return new Report(path, context);

                // A file with an unrecognised extension, or with no extension at all, ends up
                // here.
                default:
                    var exception = new UnexpectedCatalogItemExtensionException(path);
                    Logger.Exception(exception);

                    throw exception;
            }
        }

        /// <summary>
        /// Uses the same classification as the overload above but passes the parent item to every
        /// constructor.
        /// </summary>
        public static CatalogItemBase Construct(
            string path, Context context, ICatalogItem parent)
        {
            if (CatalogItemLocalPathHelper.IsDirectory(path))
                return new Folder(path, context, parent);

            switch (Path.GetExtension(path))
            {
                case DefinitionHelper.FileExtension.DATA_SOURCE:
                    return new DataSourceLocal(path, context, parent);

                case DefinitionHelper.FileExtension.SHARED_DATA_SET:
                    return new SharedDataSet(path, context, parent);

                case DefinitionHelper.FileExtension.REPORT:
                    return new Report(path, context, parent);

                default:
                    var exception = new UnexpectedCatalogItemExtensionException(path);
                    Logger.Exception(exception);

                    throw exception;
            }
        }

        /// <summary>
        /// Handles 2010 SOAP items. The checks run in order and the first match wins, so a kernel
        /// is never tested as a report once it is identified as a folder.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2010.CatalogItem kernel, Context context)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context);

            if (kernel.IsReport())
                return new Report(kernel, context);

            // Shared data sets are recognised only in the 2010 overloads; the 2006 and 2005
            // overloads have no such branch.
            if (kernel.IsSharedDataSet())
                return new SharedDataSet(kernel, context);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context);

            // Kinds that none of the checks above recognise, including Site, are raised as an
            // error.
            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// Follows the same order as the 2010 overload above and also attaches the given parent.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context, parent);

            if (kernel.IsReport())
                return new Report(kernel, context, parent);

            if (kernel.IsSharedDataSet())
                return new SharedDataSet(kernel, context, parent);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context, parent);

            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// Handles 2006 SOAP items. Only folders, reports and data sources are accepted, so any
        /// other kind reaches the exception.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2006.CatalogItem kernel, Context context)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context);

            if (kernel.IsReport())
                return new Report(kernel, context);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context);

            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// This is the parented variant of the 2006 dispatch and uses the same three checks.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context, parent);

            if (kernel.IsReport())
                return new Report(kernel, context, parent);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context, parent);

            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// Handles 2005 SOAP items. Reports from this version are built as ReportSoap2005 instead
        /// of Report.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2005.CatalogItem kernel, Context context)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context);

            if (kernel.IsReport())
                return new ReportSoap2005(kernel, context);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context);

            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }

        /// <summary>
        /// This is the parented variant of the 2005 dispatch and also uses ReportSoap2005 for
        /// reports.
        /// </summary>
        public static CatalogItemBase Construct(
            SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
        {
            if (kernel.IsFolder())
                return new Folder(kernel, context, parent);

            if (kernel.IsReport())
                return new ReportSoap2005(kernel, context, parent);

            if (kernel.IsDataSource())
                return new DataSourceSoap(kernel, context, parent);

            var exception = new UnexpectedCatalogItemTypeException(kernel);
            Logger.Exception(exception);

            throw exception;
        }
    }
}
