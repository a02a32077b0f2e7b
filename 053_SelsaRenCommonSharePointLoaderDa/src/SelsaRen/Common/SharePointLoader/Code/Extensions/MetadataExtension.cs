/*
 * Extension methods that fill metadata objects from the live SharePoint object model. Each
 * GetTopology overload looks up the matching object, mostly on SPFarm.Local by the metadata's Guid
 * Id, and passes it to that metadata's LoadTopology. Site, web and user lookups instead open an
 * SPSite or SPWeb that is disposed when the call ends. Where an Id check is present, an empty Id
 * throws before any lookup, and where a null check is present, a lookup that returns null leaves
 * the object unchanged. The Load* methods replace a collection on the target with a new list and
 * refill it, so each call rebuilds the collection from scratch.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Features;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceApplications;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Solutions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Security;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.ContentTypes;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Fields;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists;
using SelsaRen.Common.SharePointLoader.Data.Metadata.WebApplication;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Workflow;
using SelsaRen.Common.SharePointLoader.Code.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SharePointLoader.Code.Extensions
{
	public static class MetadataExtension
	{
		/// <summary>
		/// Only the local farm's timer service is read; nothing in the passed TimerService is used
		/// to find it, and the loading is skipped when the farm has no timer service.
		/// </summary>
		public static void GetJobDefinitions(this TimerService timerService)
		{
			var timerServiceInstance = SPFarm.Local.TimerService;

			if (timerServiceInstance != null)
			{
				timerService.LoadJobDefinitions(timerServiceInstance);
			}
		}

		/// <summary>
		/// Two lookups resolve the application: the farm service by ServiceId, then that service's
		/// application by Id; if either one is null, nothing is loaded.
		/// </summary>
		public static void GetManagedProperties(this SearchServiceApplication searchApplication)
		{
			var service = SPFarm.Local.Services[searchApplication.ServiceId];

			if (service != null)
			{
				var serviceApplication = service.Applications[searchApplication.Id];

				if (serviceApplication != null)
				{
					searchApplication.LoadManagedProperties(serviceApplication);
				}
			}
		}

		/// <summary>
		/// Unlike the other overloads there is no Id check; LoadServices runs before LoadTopology,
		/// and both receive the same local farm.
		/// </summary>
		public static void GetTopology(this FarmMetadata farm)
		{
			var spFarm = SPFarm.Local;

			farm.LoadServices(spFarm);
			farm.LoadTopology(spFarm);
		}

		/// <summary>
		/// An empty Id throws ArgumentNullException named Id before the farm is touched; an Id with
		/// no matching server leaves the metadata unloaded.
		/// </summary>
		public static void GetTopology(this ServerMetadata server)
		{
			if (server.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			var spServer = SPFarm.Local.Servers[server.Id];

			if (spServer != null)
			{
				server.LoadTopology(spServer);
			}
		}

		public static void GetTopology(this ServiceMetadata service)
		{
			if (service.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			var spService = SPFarm.Local.Services[service.Id];

			if (spService != null)
			{
				service.LoadTopology(spService);
			}
		}

		/// <summary>
		/// Service instances belong to servers, so every server in the farm is searched; the first
		/// server holding an instance with this Id supplies it and the loop stops.
		/// </summary>
		public static void GetTopology(this ServiceInstanceMetadata serviceInstance)
		{
			if (serviceInstance.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			foreach (var server in SPFarm.Local.Servers)
			{
				var spServiceInstance = server.ServiceInstances[serviceInstance.Id];

				if (spServiceInstance != null)
				{
					serviceInstance.LoadTopology(spServiceInstance);
					break;
				}
			}
		}

		public static void GetTopology(this DiagnosticsProvider diagnosticProvider)
		{
			if (diagnosticProvider.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			//Get the specified diagnostics provider
			var spDiagnosticsProvider = SPFarm.Local.DiagnosticsProviders[diagnosticProvider.Id];

			if (spDiagnosticsProvider != null)
			{
				diagnosticProvider.LoadTopology(spDiagnosticsProvider);
			}
		}

		/// <summary>
		/// Content web applications are searched first, and the return keeps a match there from
		/// being replaced; only an Id missing from the content service is tried against the
		/// administration service.
		/// </summary>
		public static void GetTopology(this WebApplicationMetadata webapp)
		{
			var spWebApp = SPWebService.ContentService.WebApplications[webapp.Id];
			if (spWebApp != null)
			{
				webapp.LoadTopology(spWebApp);
				return;
			}
			spWebApp = SPWebService.AdministrationService.WebApplications[webapp.Id];

			if (spWebApp != null)
			{
				webapp.LoadTopology(spWebApp);
			}
		}

		/// <summary>
		/// The SPSite is disposed as soon as LoadTopology returns, so LoadTopology must copy what
		/// it needs rather than keep a reference to the site.
		/// </summary>
		public static void GetTopology(this SiteMetadata site)
		{
			using (var spSite = new SPSite(site.ID))
			{
				site.LoadTopology(spSite);
			}
		}

		/// <summary>
		/// OpenWeb with no argument opens the web that the URL points to, so a subsite URL loads
		/// that subsite, not the root web.
		/// </summary>
		public static void GetTopology(this WebMetadata web)
		{
			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					web.LoadTopology(spWeb);
				}
			}
		}

		public static void GetTopology(this SolutionMetadata solution)
		{
			if (solution.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			var spSolution = SPFarm.Local.Solutions[solution.Id];

			if (spSolution != null)
			{
				solution.LoadTopology(spSolution);
			}
		}

		/// <summary>
		/// Both the pack Id and its SolutionId must be set, and either one empty throws with the
		/// name Id; the pack is looked up only inside its own solution's LanguagePacks.
		/// </summary>
		public static void GetTopology(this SolutionLanguagePack solLangPack)
		{
			if (solLangPack.Id == Guid.Empty || solLangPack.SolutionId == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			var spSolution = SPFarm.Local.Solutions[solLangPack.SolutionId];

			if (spSolution != null)
			{
				var spSolLangPack = spSolution.LanguagePacks[solLangPack.Id];

				if (spSolLangPack != null)
				{
					solLangPack.LoadTopology(spSolLangPack);
				}
			}
		}

		/// <summary>
		/// Each SPDatabaseService and each of its instances is scanned for this database Id; the
		/// first hit is loaded and the method returns, and a database found nowhere leaves the
		/// metadata untouched.
		/// </summary>
		public static void GetTopology(this DatabaseMetadata database)
		{
			if (database.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			foreach (var service in SPFarm.Local.Services)
			{
				if (service is SPDatabaseService)
				{
					foreach (SPDatabaseServiceInstance serviceInstance in service.Instances)
					{
						var spDatabase = serviceInstance.Databases[database.Id];

						if (spDatabase != null)
						{
							database.LoadTopology(spDatabase);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Job definitions are looked up only in the farm timer service's collection.
		/// </summary>
		public static void GetTopology(this JobDefinition job)
		{
			if (job.Id == Guid.Empty)
			{
				throw new ArgumentNullException("Id");
			}

			var spFarm = SPFarm.Local;
			var timerService = spFarm.TimerService;

			var spJobDefinition = timerService.JobDefinitions[job.Id];

			if (spJobDefinition != null)
			{
				job.LoadTopology(spJobDefinition);
			}
		}

		/// <summary>
		/// SiteId and WebId must both be set; here they throw ArgumentException, not
		/// ArgumentNullException as the Id checks do.
		/// </summary>
		public static void GetTopology(this User user)
		{
			if (user.SiteId == Guid.Empty)
			{
				throw new ArgumentException("SiteId");
			}

			if (user.WebId == Guid.Empty)
			{
				throw new ArgumentException("WebId");
			}

			using (var spSite = new SPSite(user.SiteId))
			{
				using (var spWeb = spSite.OpenWeb(user.WebId))
				{
					// EnsureUser resolves the login name and can add the user to the web; any
					// failure there or in LoadTopology is logged with the login name and rethrown
					// as an Exception that wraps the original.
					try
					{
						var spUser = spWeb.EnsureUser(user.LoginName);

						user.LoadTopology(spUser);
					}
					catch (Exception ex)
					{
						Logger.Error("Can't find user {0}", user.LoginName);
						Logger.Exception(ex);
						throw new Exception("Can't find user.", ex);
					}
				}
			}
		}

		/// <summary>
		/// Example: a contentTypeId of "0x0101" keeps "0x010100AB" but drops "0x0120", because the
		/// filter is a prefix match on the ID string; null or empty keeps every type.
		/// </summary>
		public static void LoadAvailableContentTypes(this WebMetadata web, string contentTypeId = null, bool includeHidden = false)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			// The old list is replaced before the site opens, so a failure partway through leaves
			// an empty or partial list, not the previous contents.
			web.AvailableContentTypes = new List<ContentTypeMetadata>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (SPContentType contentType in spWeb.AvailableContentTypes)
					{
						// The group name "_Hidden" is compared case-insensitively; includeHidden
						// set to true keeps those types as well.
						if (includeHidden == true || !contentType.Group.Equals("_Hidden", StringComparison.InvariantCultureIgnoreCase))
						{
							if (!string.IsNullOrEmpty(contentTypeId))
							{
								if (!contentType.Id.ToString().StartsWith((contentTypeId)))
								{
									continue;
								}
							}

							web.AvailableContentTypes.Add(new ContentTypeMetadata(contentType));
						}
					}
				}
			}
		}

		/// <summary>
		/// Here hidden means SPField.Hidden, not a group name; each kept field is converted by
		/// FieldHelper.ResolveField before it is added.
		/// </summary>
		public static void LoadAvailableFields(this WebMetadata web, bool includeHidden = false)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.AvailableFields = new List<FieldMetadata>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (SPField field in spWeb.AvailableFields)
					{
						if (includeHidden || !field.Hidden)
						{
							web.AvailableFields.Add(FieldHelper.ResolveField(field));
						}
					}
				}
			}
		}

		/// <summary>
		/// Same filters as LoadAvailableContentTypes, but this reads the web's own ContentTypes
		/// collection instead of AvailableContentTypes.
		/// </summary>
		public static void LoadContentTypes(this WebMetadata web, string contentTypeId = null, bool includeHidden = false)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.ContentTypes = new List<ContentTypeMetadata>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (SPContentType contentType in spWeb.ContentTypes)
					{
						if (includeHidden == true || !contentType.Group.Equals("_Hidden", StringComparison.InvariantCultureIgnoreCase))
						{
							if (!string.IsNullOrEmpty(contentTypeId))
							{
								if (!contentType.Id.ToString().StartsWith((contentTypeId)))
								{
									continue;
								}
							}

							web.ContentTypes.Add(new ContentTypeMetadata(contentType));
						}
					}
				}
			}
		}

		/// <summary>
		/// Reads the web's own Fields collection instead of AvailableFields; otherwise it works
		/// like LoadAvailableFields.
		/// </summary>
		public static void LoadFields(this WebMetadata web, bool includeHidden = false)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.Fields = new List<FieldMetadata>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (SPField field in spWeb.Fields)
					{
						if (includeHidden || !field.Hidden)
						{
							web.Fields.Add(FieldHelper.ResolveField(field));
						}
					}
				}
			}
		}

		/// <summary>
		/// The string Id is turned into an SPContentTypeId and looked up in the web's ContentTypes;
		/// every field of that type is added, with no hidden-field filter.
		/// </summary>
		public static void LoadFields(this ContentTypeMetadata contentType)
		{
			if (contentType.SiteId == Guid.Empty)
			{
				throw new ArgumentException("SiteId");
			}

			if (contentType.WebId == Guid.Empty)
			{
				throw new ArgumentException("WebId");
			}

			contentType.Fields = new List<FieldMetadata>();

			using (var spSite = new SPSite(contentType.SiteId))
			{
				using (var spWeb = spSite.OpenWeb(contentType.WebId))
				{
					foreach (SPField field in spWeb.ContentTypes[new SPContentTypeId(contentType.Id)].Fields)
					{
						contentType.Fields.Add(FieldHelper.ResolveField(field));
					}
				}
			}
		}

		/// <summary>
		/// The default listID is Guid.Empty, which selects the title path; a non-empty listID wins
		/// and listTitle is then ignored.
		/// </summary>
		public static void LoadLists(this WebMetadata web, string listTitle = null, Guid listID = new Guid())
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.Lists = new List<ListMetadata>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					if (listID != Guid.Empty)
					{
						try
						{
							// A failed id lookup is logged and rethrown as an Exception that wraps
							// the original, so a bad id never yields an empty result.
							var spList = spWeb.Lists[listID];

							// Document and picture libraries become DocumentLibrary metadata;
							// every other list becomes plain ListMetadata.
							if (spList is SPDocumentLibrary || spList is SPPictureLibrary)
							{
								web.Lists.Add(new DocumentLibrary(spList));
							}
							else
							{
								web.Lists.Add(new ListMetadata(spList));
							}
						}
						catch (Exception ex)
						{
							Logger.Error("Can't load list by id {0}", listID);
							Logger.Exception(ex);
							throw new Exception("List with id not exists.", ex);
						}
					}
					else
					{
						foreach (SPList spList in spWeb.Lists)
						{
							// This is a substring test on the list title, so a list is kept when
							// listTitle occurs inside its title.
							if (string.IsNullOrEmpty(listTitle) ||
								spList.Title.Contains(listTitle))
							{
								if (spList is SPDocumentLibrary || spList is SPPictureLibrary)
								{
									web.Lists.Add(new DocumentLibrary(spList));
								}
								else
								{
									web.Lists.Add(new ListMetadata(spList));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each role assignment on the web is wrapped in a RoleAssignment without filtering, and
		/// the list is rebuilt on every call.
		/// </summary>
		public static void LoadRoleAssignments(this WebMetadata web)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.RoleAssignments = new List<RoleAssignment>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (var spRoleAssignment in spWeb.RoleAssignments)
					{
						var meta = new RoleAssignment(spRoleAssignment);

						web.RoleAssignments.Add(meta);
					}
				}
			}
		}

		/// <summary>
		/// Each workflow template of the web is wrapped in a WorkflowTemplate without filtering,
		/// and the list is rebuilt on every call.
		/// </summary>
		public static void LoadWorkflowTemplates(this WebMetadata web)
		{
			if (string.IsNullOrEmpty(web.Url))
			{
				throw new ArgumentNullException("Url");
			}

			web.WorkflowTemplates = new List<WorkflowTemplate>();

			using (var spSite = new SPSite(web.Url))
			{
				using (var spWeb = spSite.OpenWeb())
				{
					foreach (var spWorkflowTemplate in spWeb.WorkflowTemplates)
					{
						var meta = new WorkflowTemplate(spWorkflowTemplate);

						web.WorkflowTemplates.Add(meta);
					}
				}
			}
		}
	}
}
