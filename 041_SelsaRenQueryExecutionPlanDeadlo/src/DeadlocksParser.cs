/*
 * Reads deadlock-report XML, deserializes each deadlock element into deadlocklistDeadlock, and
 * turns each one into a Victim model that holds its Keylocks, owner and waiter ProcessHolders, and
 * ProcessesByKeylock rows. ParseFile opens the file and calls Parse. Parse calls
 * SerializeDeadlock, then walks each deadlock's resources, using TryFindProcess to label what each
 * non-exchange, non-resource-wait lock is waiting on. All methods are static and keep their state
 * in locals, so calls share nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.Deadlocks.Model;
using Newtonsoft.Json;

namespace SelsaRen.QueryExecutionPlan.Deadlocks
{
    public class DeadlocksParser
    {
        public static SelsaRen.QueryExecutionPlan.Deadlocks.deadlocklistDeadlock[] SerializeDeadlock(TextReader reader)
        {
            var xml = reader.ReadToEnd();
            var doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the report
            // refers to.
            doc.XmlResolver = null;
            doc.LoadXml(xml);

            // Tag lookup searches at any depth, so deadlock elements are found both at the root
            // and inside a wrapping list.
            var deadlocks = doc.GetElementsByTagName("deadlock");

            var dsds = new List<deadlocklistDeadlock>();
            foreach (XmlNode deadlock in deadlocks)
            {
                XmlSerializer ser = new XmlSerializer(typeof(deadlocklistDeadlock));

                // Each element's OuterXml is deserialized on its own, which matches the
                // serializer's "deadlock" root attribute.
                string outerXml = deadlock.OuterXml;
                using (StringReader sr = new StringReader(outerXml))
                {
                    dsds.Add((deadlocklistDeadlock)ser.Deserialize(sr));
                }
            }

            // When the text has no deadlock element, the caller gets a NullReferenceException
            // instead of an empty array.
            if (dsds.Any())
                return dsds.ToArray();

            throw new NullReferenceException();
        }

        public static List<Victim> Parse(TextReader reader)
        {
            var retList = new List<Victim>();
            var dlocks = SerializeDeadlock(reader);

            if (dlocks == null)
                return retList;

            Process victim = null;

            foreach (var dlock in dlocks)
            {
                var lockList = new List<Keylock>();
                var processesByLock = new List<ProcessesByKeylock>();
                // Processes are keyed by Id. A duplicate id makes ToDictionary throw, and every
                // later lookup in this method goes through this map.
                var processes = dlock.processlist.Select(item => new Process(item)).ToDictionary(process => process.Id, process => process);

                //Checking victim/s
                if (dlock.Victim?.Any() == true)
                {
                    // Every victim-list entry found in the map is flagged, not just the one chosen
                    // below.
                    foreach (victimProcess vProcess in dlock.Victim)
                        if (processes.ContainsKey(vProcess.id))
                            processes[vProcess.id].IsVictim = true;
                }

                //Set victim
                string victimId = dlock.victim;
                // The victim attribute wins. The first victim-list entry is used only when the
                // attribute is missing or empty.
                if (string.IsNullOrEmpty(victimId))
                {
                    victimId = dlock.Victim?.FirstOrDefault()?.id;
                }

                // When no usable id is found, the first enumerated process becomes the model's
                // subject without being flagged. An empty process list makes First() throw.
                if (!string.IsNullOrEmpty(victimId) && processes.TryGetValue(victimId, out victim))
                    victim.IsVictim = true;
                else victim = processes.First().Value;

                var model = new Victim(victim.GetDto());

                foreach (var sLock in dlock.resourcelist)
                {
                    var keylock = new Keylock(sLock);

                    Process waitingProcess = null;
                    string waitingOn;
                    // Exchange-event and resource-wait resources are labelled by name alone.
                    // Others get the matched process's waitresource in brackets; for example, name
                    // K1 and waitresource "PAGE: 5:1:200" give "K1[PAGE: 5:1:200]".
                    if (sLock.LockType == LockType.ExchangeEvent || sLock.LockType == LockType.ResourceWait)
                    {
                        waitingOn = keylock.KeyLockName;
                    }
                    else
                    {
                        if (TryFindProcess(processes, sLock, out waitingProcess))
                            waitingOn = keylock.KeyLockName + "[" + waitingProcess.GetDto().waitresource + "]";
                        else
                            waitingOn = keylock.KeyLockName;
                    }

                    //add owners
                    foreach (var owner in sLock.ownerlist.GroupBy(o => o.id)
                        .Select(o => new { id = o.Key, mode = o.Select(m => m.mode) }))
                    {
                        Process resourceProcess = null;
                        // Owner entries were grouped by id, so a process listed twice yields one
                        // holder carrying both modes; for example, X and S give [X, S].
                        if (processes.TryGetValue(owner.id, out resourceProcess))
                        {
                            // When the resource has its own mode and the owner has fewer than two modes, the resource's mode is used instead.
                            var modes = (sLock.mode != null && owner.mode.Count() < 2) ? new[] { sLock.mode } : owner.mode;

                            ProcessHolder resourceOwner = new ProcessHolder(resourceProcess, modes, true);
                            keylock.Owners.Add(resourceOwner);
                            model.Processes.Add(resourceOwner);
                            // Each row records the model's Spid, the waitingOn label and the role
                            // text, so rows from different resources can be told apart.
                            processesByLock.Add(new ProcessesByKeylock(resourceProcess.GetDto(), model.Spid, waitingOn, "Owners",
                                resourceOwner.Mode));
                        }
                    }

                    //add waiters
                    foreach (var waiter in sLock.waiterlist.GroupBy(o => o.id).Select(o => new { id = o.Key, mode = o.Select(m => m.mode) }))
                    {
                        Process waitingProc = null;
                        // Waiters keep their own modes. The resource-mode substitution applied to
                        // owners is not done here.
                        if (processes.TryGetValue(waiter.id, out waitingProc))
                        {
                            var resourceWaiter = new ProcessHolder(waitingProc, waiter.mode, false);
                            keylock.Waiters.Add(resourceWaiter);

                            model.Processes.Add(resourceWaiter);
                            processesByLock.Add(new ProcessesByKeylock(waitingProc.GetDto(), model.Spid, waitingOn, "Waiters",
                                                                       resourceWaiter.Mode));
                        }
                    }
                    lockList.Add(keylock);
                }

                // Locks and rows are attached only after every resource of this deadlock has been
                // processed.
                model.Keylocks.AddRange(lockList);
                model.ProcessesByKeylock.AddRange(processesByLock);

                retList.Add(model);
            }
            return retList;
        }

        public static List<Victim> ParseFile(string filename)
        {
            using (var reader = new StreamReader(filename))
            {
                // Only a zero-length file is rejected here. A non-empty file without deadlock
                // elements fails later in SerializeDeadlock.
                if (reader.BaseStream.Length == 0)
                    throw new System.IO.FileLoadException("Source file is empty", filename);

                return Parse(reader);
            }
        }

        /// <summary>
        /// Looks for the process tied to a lock in three steps: by the first waiter's id, then by a
        /// waitresource containing the associated object id, then by a waitresource containing a
        /// page or hobt string. It returns false with a null process when all three fail. An empty
        /// waiter list makes the first step throw.
        /// </summary>
        private static bool TryFindProcess(Dictionary<string, Process> processes, deadlocklistDeadlockKeylock deadlock, out Process associatedProcess)
        {
            associatedProcess = null;
            bool resultFound = false;
            Process search = processes.Values.FirstOrDefault(p => p.Id.Equals(deadlock.waiterlist.First().id));
            if (search != null)
            {
                associatedProcess = search;
                return true;
            }
            
            foreach (var searchProcess in processes)
            {
                // This is a substring match on the decimal text of the id, so the first process
                // whose waitresource includes those digits anywhere is taken.
                if (searchProcess.Value.GetDto().waitresource?.Contains(deadlock.associatedObjectId.ToString()) == true)
                {
                    associatedProcess = searchProcess.Value;
                    resultFound = true;
                    break;
                }
            }

            if (!resultFound)
            {
                string pageResource;
                // A page form is used only when both page and file ids are non-zero. For example,
                // dbid 5, fileid 1, pageid 200 gives "5:1:200", while pageid 0 with hobtid 42
                // gives "5:42".
                if (deadlock.pageid != 0 && deadlock.fileid != 0)
                    pageResource = $"{deadlock.dbid}:{deadlock.fileid}:{deadlock.pageid}";
                else
                    pageResource = $"{deadlock.dbid}:{deadlock.hobtid}";

                foreach (var searchProcess in processes)
                {
                        if (searchProcess.Value.GetDto().waitresource?.Contains(pageResource) == true)
                    {
                        associatedProcess = searchProcess.Value;
                        resultFound = true;
                        break;
                    }
                }
            }
            return resultFound;
        }
    }
}
