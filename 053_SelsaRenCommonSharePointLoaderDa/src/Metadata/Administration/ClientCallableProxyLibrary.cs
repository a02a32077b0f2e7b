/*
 * Records one client-callable proxy library: its assembly name and whether app authentication is
 * supported, on top of AutoSerializingBaseItem.
 */
using System;
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class ClientCallableProxyLibrary : AutoSerializingBaseItem
    {
        internal ClientCallableProxyLibrary(object spObject) : base(spObject) { }

        #region Properties
        public String AssemblyName { get; internal set; }


        public Boolean SupportAppAuthentication { get; internal set; }


        #endregion


    }
}
