/*
 * Orders database objects for creation by dependency weight and breaks dependency cycles it runs
 * into. CreateInitObjectsTable indexes wrapper objects by ParsedObject or by ObjectForOrder.
 * MarkSortabledObjects gives the requested objects in the first table their starting weight.
 * GetOrderItem computes weights depth first over both tables, and SortOrderItem orders the list.
 * GetOrderItem keeps its walk state on the wrappers in ISEntered, ISSorted and DependencyWeight.
 * On a cycle it calls DecideBreakingPoint, which removes one dependency edge from a ParsedObject
 * and reports it as a warning.
 */
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.GrammarParser;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal class OrderHelper
    {
        #region constants
        /// <summary>
        /// Select the key for CreateInitObjectsTable: ParsedObject for ALL, ObjectForOrder for
        /// FOR_ORDER. Any other value gives an empty table.
        /// </summary>
        internal static readonly int SORT_OBJECTS_GROUP_ALL = 1;
        internal static readonly int SORT_OBJECTS_GROUP_FOR_ORDER = 2;
        #endregion constants

        internal static OrderItem ConvertOrderParsedObjectToOrderItem(OrderParsedObject orderParsedObject)
        {
            return new OrderItem(orderParsedObject.ObjectForOrder.ToInternalString(),
                orderParsedObject.ParsedObject.ObjectType, orderParsedObject.DependencyWeight);
        }

        internal static OrderParsedObject ConvertParsedObjectForSorting(ParsedObject parsedObject)
        {
            return new OrderParsedObject(parsedObject);
        }

        /// <summary>
        /// On keys equal under comparer, the first wrapper wins and later ones are not indexed.
        /// </summary>
        internal static Dictionary<Dependency, OrderParsedObject> CreateInitObjectsTable(ref List<OrderParsedObject> objects, int objectsGroupType, IEqualityComparer<Dependency> comparer)
        {
            Dictionary<Dependency, OrderParsedObject> table = new Dictionary<Dependency, OrderParsedObject>(comparer);
            if (objectsGroupType == SORT_OBJECTS_GROUP_ALL)
            {
                foreach (OrderParsedObject item in objects)
                {
                    if (!table.ContainsKey(item.ParsedObject))
                    {
                        table.Add(item.ParsedObject, item);
                    }
                }
            }
            else if (objectsGroupType == SORT_OBJECTS_GROUP_FOR_ORDER)
            {
                foreach (OrderParsedObject item in objects)
                {
                    if (!table.ContainsKey(item.ObjectForOrder))
                    {
                        table.Add(item.ObjectForOrder, item);
                    }
                }
            }
            return table;
        }

        internal static IEnumerable<ParsedObject> FullCloneObjects(IEnumerable<ParsedObject> objects)
        {
            List<ParsedObject> parsedObjects = new List<ParsedObject>();

            foreach (ParsedObject po in objects)
            {
                ParsedObject cloneObject = po.Clone();
                parsedObjects.Add(cloneObject);
            }
            return parsedObjects;
        }

        /// <summary>
        /// ForObjects and ForObjectsClasses are parallel arrays. If either is null or their lengths
        /// differ, the result is empty rather than partial.
        /// </summary>
        internal static List<OrderParsedObject> GetObjectsForOrder(ref CreationOrderOptions options)
        {
            var result = new List<OrderParsedObject>();

            if (options.ForObjects != null && options.ForObjectsClasses != null && options.ForObjects.Length == options.ForObjectsClasses.Length)
            {
                for (int i = 0; i < options.ForObjects.Length; i++)
                {
                    result.Add(new OrderParsedObject(DatabaseInfo.CreateDependency(options.ForObjects[i], options.ForObjectsClasses[i])));
                }
            }
            return result;
        }

        /// <summary>
        /// An object's weight is its own DependencyWeight plus the largest weight among its
        /// dependencies found in allObjectsIdentification, each computed once and cached via
        /// ISSorted. Example with all starting at 1, A depending on B and B on C: C gives 1, B 1 +
        /// 1 = 2, A 1 + 2 = 3. Unknown dependencies and self-references are skipped.
        /// </summary>
        internal static int GetOrderItem(ref OrderParsedObject orderParsedObject, ref Dictionary<Dependency, OrderParsedObject> allObjectsIdentification, ref Dictionary<Dependency, OrderParsedObject> objectsForOrderIdentification, IEqualityComparer<Dependency> comparer, ref OrderItemSet itemSet)
        {
            if (orderParsedObject == null || allObjectsIdentification == null || objectsForOrderIdentification == null)
            {
                return 0;
            }
            if (orderParsedObject.ISSorted)
            {
                return orderParsedObject.DependencyWeight;
            }
            // Entered but not sorted means the object is already on the current call path, so the
            // walk has looped back; it becomes the exception's CycleObject.
            if (orderParsedObject.ISEntered)
            {
                throw new OrderCycleException(Resources.CYCLEINDEPENDENCIES, orderParsedObject);
            }
            orderParsedObject.ISEntered = true;

            int dependencyWeight = 0;
            if (orderParsedObject.ParsedObject != null)
            {
                for (int i = 0; i < orderParsedObject.ParsedObject.Dependencies.Count; i++)
                {
                    Dependency depObject = orderParsedObject.ParsedObject.Dependencies[i];
                    try
                    {
                        if (allObjectsIdentification.ContainsKey(depObject))
                        {
                            OrderParsedObject depOrderParsedObject = allObjectsIdentification[depObject];
                            if (depOrderParsedObject != null
                                 && !depOrderParsedObject.Equals(orderParsedObject))
                            {
                                //dependensObject processed
                                int tmp = OrderHelper.GetOrderItem(ref depOrderParsedObject, ref allObjectsIdentification, ref objectsForOrderIdentification, comparer, ref itemSet);

                                dependencyWeight = Math.Max(dependencyWeight, tmp);
                            }
                        }
                    }
                    catch (OrderCycleException ex)
                    {
                        // Each frame unwinding through the cycle appends itself. Cycle[0]
                        // therefore depends directly on CycleObject, each later entry depends on
                        // the one before, and the last entry is CycleObject.
                        ex.Cycle.Add(orderParsedObject);
                        // Only the CycleObject's own frame breaks the cycle. After an edge is
                        // removed, i-- retries the same index, which may now hold the next
                        // dependency.
                        if (orderParsedObject.Equals(ex.CycleObject))
                        {
                            // determine that is not higher node and the lower node and break cycle
                            itemSet.Warnings.AddRange(OrderHelper.DecideBreakingPoint(ex, comparer));
                            i--; // try to do it again after breaking point
                        }
                        else
                        {
                            // Intermediate frames restore the start weight and clear ISEntered so
                            // the retry can walk them again.
                            orderParsedObject.DependencyWeight = orderParsedObject.InitDependencyWeight;
                            orderParsedObject.ISEntered = false;
                            throw;
                        }
                    }
                }
            }
            orderParsedObject.DependencyWeight += dependencyWeight;

            //check may be hierarchy owner requested for sort
            if (orderParsedObject.EnabledSort && objectsForOrderIdentification.ContainsKey(orderParsedObject.Object))
            {
                OrderParsedObject parentOrderParsedObject = objectsForOrderIdentification[orderParsedObject.Object];
                if (parentOrderParsedObject != null)
                {
                    parentOrderParsedObject.DependencyWeight = orderParsedObject.DependencyWeight;
                    parentOrderParsedObject.ISSorted = true;
                }
            }

            orderParsedObject.ISSorted = true;

            return orderParsedObject.DependencyWeight;
        }

        /// <summary>
        /// Requested objects absent from the all-objects table are left unmarked. Found ones get
        /// EnabledSort and starting and reset weights of 1.
        /// </summary>
        internal static void MarkSortabledObjects(ref Dictionary<Dependency, OrderParsedObject> allObjectsIdentification, IEnumerable<OrderParsedObject> objectsForOrder)
        {
            foreach (OrderParsedObject orderParsedObject in objectsForOrder)
            {
                if (allObjectsIdentification.ContainsKey(orderParsedObject.ObjectForOrder))
                {
                    OrderParsedObject opo = allObjectsIdentification[orderParsedObject.ObjectForOrder];
                    if (opo != null)
                    {
                        opo.EnabledSort = true;
                        opo.DependencyWeight = 1;
                        opo.InitDependencyWeight = 1;
                        orderParsedObject.ParsedObject = opo.ParsedObject;
                    }
                }
            }
        }

        internal static void SortOrderItem(ref List<OrderParsedObject> objectsForOrder, bool reverseOrder, ItemClass[] generalPresort)
        {
            OrderParseObjectsComparer comparer = new OrderParseObjectsComparer(reverseOrder, generalPresort);
            objectsForOrder.Sort(comparer);
        }

        /// <summary>
        /// Picks high from CycleObject and Cycle[0], then takes low as the object high depends on
        /// inside the cycle. Example for X -&gt; A -&gt; B -&gt; X, where Cycle is [B, A, X]:
        /// choosing X cuts X's dependency on A, while choosing B cuts B's dependency on X.
        /// </summary>
        private static List<BaseWarning> DecideBreakingPoint(OrderCycleException e, IEqualityComparer<Dependency> comparer)
        {
            List<BaseWarning> warnings = new List<BaseWarning>();
            OrderParsedObject high = OrderHelper.GetParentBreakDependency(e.CycleObject, e.Cycle[0]);
            int cycleIndex = -1;
            for (int i = 0; i < e.Cycle.Count; i++)
            {
                if (comparer.Equals(e.Cycle[i].Object, high.Object))
                {
                    cycleIndex = i;
                    break;
                }
            }
            OrderParsedObject low = null;
            if (cycleIndex == 0)
            {
                low = e.CycleObject;
            }
            if (cycleIndex > 0)
            {
                low = e.Cycle[cycleIndex - 1];
            }
            // If high is not found in Cycle, low stays null and no edge is removed; otherwise
            // every matching dependency is removed with one warning each.
            if (low != null && high.ParsedObject != null && high.ParsedObject.Dependencies != null)
            {
                for (int i = 0; i < high.ParsedObject.Dependencies.Count; i++)
                {
                    if (comparer.Equals(high.ParsedObject.Dependencies[i], low.Object))
                    {
                        warnings.Add(new OrderCycleWarning(high.ParsedObject, low.Object, e.Cycle));
                        high.ParsedObject.Dependencies.RemoveAt(i);
                        i--;
                    }
                }
            }
            return warnings;
        }

        /// <summary>
        /// Returns the object whose edge gets cut; later rules override earlier ones. A user, role
        /// or application role against a schema picks high. A trigger against a table or view picks
        /// the table or view. Finally, when exactly one of the two is a procedure, function,
        /// trigger or DDL trigger, the other one is picked. Otherwise low is returned.
        /// </summary>
        private static OrderParsedObject GetParentBreakDependency(OrderParsedObject highItem, OrderParsedObject lowItem)
        {
            ItemClass i1 = highItem.ObjectType;
            ItemClass i2 = lowItem.ObjectType;
            bool chooseHighItem = false;
            if ((i1 == ItemClass.User || i1 == ItemClass.Role || i1 == ItemClass.ApplicationRole)
                && (i2 == ItemClass.Schema))
            {
                chooseHighItem = true;
            }
            if ((i1 == ItemClass.Trigger)
                && (i2 == ItemClass.Table || i2 == ItemClass.View))
            {
                chooseHighItem = false;
            }
            else if ((i1 == ItemClass.Table || i1 == ItemClass.View)
                && (i2 == ItemClass.Trigger))
            {
                chooseHighItem = true;
            }

            bool isSU1 = (i1 == ItemClass.StoredProc || i1 == ItemClass.UserFunc || i1 == ItemClass.Trigger || i1 == ItemClass.DDLTrigger);
            bool isSU2 = (i2 == ItemClass.StoredProc || i2 == ItemClass.UserFunc || i2 == ItemClass.Trigger || i2 == ItemClass.DDLTrigger);

            if (isSU1 && !isSU2)
            {
                chooseHighItem = false;
            }
            else if (!isSU1 && isSU2)
            {
                chooseHighItem = true;
            }

            if (chooseHighItem)
            {
                return highItem;
            }
            return lowItem;
        }
    }
}
