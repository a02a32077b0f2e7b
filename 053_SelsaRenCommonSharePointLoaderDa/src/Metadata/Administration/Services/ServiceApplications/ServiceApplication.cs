/*
 * Captures a service application's access control for backup. A SPServiceApplication gets each
 * administration access rule together with the names of the named rights it covers. A
 * SPIisWebServiceApplication gets the same for its web service access rules, and since it is also
 * a SPServiceApplication it fills both lists. All three lists are created empty first, so they are
 * non-null after construction for any input. LoadDatabases does nothing here; subclasses override
 * it to fill Databases.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.AccessControl;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications
{
	public class ServiceApplication : ServiceApplicationBase
	{
		internal ServiceApplication(object spObject)
			: base(spObject)
		{
			Administrators = new List<AclAccessRule<CentralAdministrationRights>>();
			Permissions = new List<AclAccessRule<IisWebServiceApplicationRights>>();
			Databases = new List<DatabaseMetadata>();

			//SPServiceApplication
			SPServiceApplication application = spObject as SPServiceApplication;
			if (application != null)
			{
				// The administration access control is read from the live application, and one
				// AclAccessRule is produced per rule it returns.
				SPCentralAdministrationSecurity als = application.GetAdministrationAccessControl();
				foreach (SPAclAccessRule<SPCentralAdministrationRights> propertyObject in als.GetAccessRules())
				{
					AclAccessRule<CentralAdministrationRights> centralAdministrationRights = new AclAccessRule<CentralAdministrationRights>(propertyObject);
					// Starts as an empty string rather than null, so the emptiness check below can
					// tell whether a separator is needed.
					centralAdministrationRights.GrantRights = string.Empty;

					foreach (SPNamedObjectRights rights in als.NamedAccessRights)
					{
						// A named right is listed when all of its bits lie within the rule's
						// allowed rights. For example, with named rights A and B where only A's
						// bits all fit, GrantRights becomes "A"; if both fit, it becomes "A, B",
						// in the order NamedAccessRights yields them.
						if (rights.Rights.IsSubsetOf(propertyObject.AllowedObjectRights))
						{
							// The separator goes only before the second and later names, so the
							// text never begins with a comma.
							if (!string.IsNullOrEmpty(centralAdministrationRights.GrantRights))
								centralAdministrationRights.GrantRights += ", ";

							centralAdministrationRights.GrantRights += rights.Name;
						}
					}

					// Added even when no named right matched; GrantRights is then the empty
					// string.
					Administrators.Add(centralAdministrationRights);
				}
			}

			//SPIisWebServiceApplication
			SPIisWebServiceApplication iisApplication = spObject as SPIisWebServiceApplication;
			if (iisApplication != null)
			{
				// The same steps as for administrators, applied to the IIS web service
				// application's access control, producing Permissions.
				SPIisWebServiceApplicationSecurity webServiceApplicationSecurity = iisApplication.GetAccessControl();
				foreach (SPAclAccessRule<SPIisWebServiceApplicationRights> propertyObject in webServiceApplicationSecurity.GetAccessRules())
				{
					AclAccessRule<IisWebServiceApplicationRights> iisWebServiceApplicationRights = new AclAccessRule<IisWebServiceApplicationRights>(propertyObject);
					iisWebServiceApplicationRights.GrantRights = string.Empty;

					foreach (SPNamedObjectRights rights in webServiceApplicationSecurity.NamedAccessRights)
					{
						if (rights.Rights.IsSubsetOf(propertyObject.AllowedObjectRights))
						{
							if (!string.IsNullOrEmpty(iisWebServiceApplicationRights.GrantRights))
								iisWebServiceApplicationRights.GrantRights += ", ";

							iisWebServiceApplicationRights.GrantRights += rights.Name;
						}
					}

					// As with Administrators, a rule is kept even when its GrantRights stays
					// empty.
					Permissions.Add(iisWebServiceApplicationRights);
				}
			}
		}

		/// <summary>
		///     Administration access rights
		/// </summary>
		public List<NamedCentralAdministrationRights> AdministrationAccessRights { get; internal set; }

		/// <summary>
		///     Administrators
		/// </summary>
		public List<AclAccessRule<CentralAdministrationRights>> Administrators { get; internal set; }

		/// <summary>
		///     Application Class Id
		/// </summary>
		public Guid ApplicationClassId { get; internal set; }

		/// <summary>
		///     Application Version
		/// </summary>
		public Version ApplicationVersion { get; internal set; }

		/// <summary>
		///     Single service database
		/// </summary>
		[Ignore]
		public override DatabaseMetadata Database { get; internal set; }

		/// <summary>
		///     Service databases
		/// </summary>
		[Ignore]
		public override List<DatabaseMetadata> Databases { get; internal set; }

		/// <summary>
		///     Manage link
		/// </summary>
		public AdministrationLinkMetadata ManageLink { get; internal set; }

		/// <summary>
		///     Permissions
		/// </summary>
		public List<AclAccessRule<IisWebServiceApplicationRights>> Permissions { get; internal set; }

		/// <summary>
		///     Permissions link
		/// </summary>
		public AdministrationLinkMetadata PermissionsLink { get; internal set; }

		/// <summary>
		///     Properties link
		/// </summary>
		public AdministrationLinkMetadata PropertiesLink { get; internal set; }

		/// <summary>
		///     Service metadata
		/// </summary>
		[Topology]
		[Ignore]
		public ServiceMetadata Service { get; internal set; }

		/// <summary>
		///     Service Application Proxy Group
		/// </summary>
		public ServiceApplicationProxyGroup ServiceApplicationProxyGroup { get; internal set; }

		/// <summary>
		///     Service Instances
		/// </summary>
		public override List<ServiceInstanceMetadata> ServiceInstances { get; internal set; }

		/// <summary>
		///     Loads Databases for service
		/// </summary>
		/// <param name="serviceId"></param>
		public override void LoadDatabases(Guid serviceId)
		{
		}
	}
}
