/*
 * Navigates the monitor group tree. The whole group list is fetched once per instance from
 * Communication.Invoke.GetAllGroups and reused by every method. Groups point to their parent
 * through GroupId. The methods walk down recursively to collect a subtree or build a hierarchy
 * model, or walk up to build a backslash-separated path.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.ServerGroup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.BusinessLayer.Helpers
{
    public class GroupHelpers
    {
        private List<MonitorGroup> _allGroupsList;

        public List<MonitorGroup> AllGroups
        {
            get
            {
                // The list is loaded on first access and never refreshed, so later server-side
                // changes are not seen by this instance.
                return _allGroupsList ?? (_allGroupsList = new List<MonitorGroup>(Communication.Invoke.GetAllGroups()));
            }
        }

        public List<MonitorGroup> GetGroupWithChildrenGroups(Guid id)
        {
            // The first element is null when no group has the given id.
            var list = new List<MonitorGroup> { AllGroups.FirstOrDefault(x => x.Id == id) };

            foreach (var group in AllGroups.Where(x => x.GroupId == id))
            {
                list.AddRange(GetGroupWithChildrenGroups(group.Id));
            }

            return list;
        }

        public ServerGroupHierarchyModel GetGroupHierarchy(Guid id)
        {
            var groupHierarchy = GetGroupHierarchyModel(id);

            // Groups bound to an availability group are left out, together with their subtrees.
            foreach (var group in AllGroups.Where(x => x.GroupId == id && !x.AvailabilityGroupId.HasValue))
            {
                groupHierarchy.Groups.Add(GetGroupHierarchy(group.Id));
            }

            return groupHierarchy;
        }


        /// <summary>
        /// Walks up from serverParentGroupId to groupId or a root, prepending names. For example, A
        /// &gt; B &gt; C with groupId A and parent C gives "A\B\C". A broken link returns the
        /// partial path without the top name.
        /// </summary>
        public string GetServerFullGroupName(Guid groupId, Guid serverParentGroupId)
        {
            var fullName = string.Empty;

            var clusterServerGroup = AllGroups.First(i => i.Id == groupId);

            groupId = serverParentGroupId;

            if (clusterServerGroup == null)
                return fullName;

            while (groupId != Guid.Empty && groupId != clusterServerGroup.Id)
            {
                var nextGroup = AllGroups.FirstOrDefault(i => i.Id == groupId);
                if (nextGroup == null)
                    return fullName;

                groupId = nextGroup.GroupId;
                fullName = fullName == string.Empty ? string.Empty : "\\" + fullName;
                fullName = nextGroup.GroupName + fullName;
            }

            fullName = fullName == string.Empty ? string.Empty : "\\" + fullName;
            fullName = clusterServerGroup.GroupName + fullName;

            return fullName;
        }


        public ServerGroupHierarchyModel GetGroupHierarchyModel(Guid serverParentGroupId)
        {
            var group = AllGroups.FirstOrDefault(i => i.Id == serverParentGroupId);

            // An unknown id yields an empty model rather than null, so callers can still add child
            // groups to it.
            if (group == null)
                return new ServerGroupHierarchyModel();

            return new ServerGroupHierarchyModel
            {
                GroupId = group.Id,
                Name = group.GroupName
            };
        }
    }
}
