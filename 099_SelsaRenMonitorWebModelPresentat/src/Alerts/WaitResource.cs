/*
 * Builds WaitResource rows from three packed strings, pairing each waiting spid with its resource
 * and blocker. Each blocker's query is looked up through the communication layer so its LocalId
 * can be copied. Any exception is logged, and the rows built so far are returned.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using SelsaRen.Common.Logging;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class WaitResource
    {
        public string WaitSpid { get; set; }

        public string Resource { get; set; }

        public string Id { get; set; }

        public string QueryText { get; set; }

        public string LocalId { get; set; }

        /// <summary>
        /// All three inputs must be non-empty, or an empty list comes back.
        /// </summary>
        public static List<WaitResource> ExtractWaitResources(string spids, string waitResource, string blockers)
        {
            var waitResourceList = new List<WaitResource>();

            try
            {
                if (String.IsNullOrEmpty(spids) || String.IsNullOrEmpty(waitResource) || String.IsNullOrEmpty(blockers))
                    return waitResourceList;

                var spidsInput = spids.Split(',').ToList();
                var waitResourceInput = waitResource.Split(',').ToList();
                // Blockers are separated by spaces, while spids and resources use commas.
                var blockersInput = blockers.Split(' ').ToList();

                // Only spids and resources bound the loop: "51,52,53" with "r1,r2" gives 2, so the
                // third spid is ignored. If there are fewer blockers than that, the index fails
                // and the catch logs it.
                int minCount = Math.Min(spidsInput.Count, waitResourceInput.Count);

                for (int i = 0; i < minCount; i++)
                {
                    var spid = spidsInput[i];
                    var resource = waitResourceInput[i];
                    var blocker = blockersInput[i];

                    // A position with any empty part, as in "51,,53", is skipped without ending
                    // the loop.
                    if (!String.IsNullOrEmpty(spid) && !String.IsNullOrEmpty(resource) && !String.IsNullOrEmpty(blocker))
                    {
                        // Guid.Parse throws on a blocker that is not a Guid; the catch logs it and
                        // keeps the earlier rows.
                        var query = SelsaRen.Monitor.Communication.Communication.Invoke.GetQueryByIdWithLocalId(Guid.Parse(blocker));

                        waitResourceList.Add(new WaitResource
                        {
                            Id = blocker,
                            LocalId = query.LocalId,
                            WaitSpid = spid,
                            Resource = resource
                        });

                    }
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }

            return waitResourceList;
        }
    }
}
