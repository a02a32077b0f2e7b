/*
 * Describes one user solution: its name, solution id, signature, status and whether it contains
 * assemblies.
 */
using SelsaRen.Common.SharePointLoader.Code.Core;
using Microsoft.SharePoint;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Site
{
    public class UserSolution : BaseMetadata
    {
        internal UserSolution(object spObject) : base(spObject) { }

        #region Properties

        public bool HasAssemblies { get; internal set; }


        public string Name { get; internal set; }


        public string Signature { get; internal set; }


        /// <summary>
        /// Reads Guid.Empty until assigned, the default of the struct.
        /// </summary>
        public Guid SolutionId { get; internal set; }


        public UserSolutionStatus Status { get; internal set; }
        #endregion


    }
}
