/*
 * Computes a creation order for database objects from their dependencies. GetObjectsForOrder wraps
 * the requested objects, CreateInitObjectsTable indexes wrappers either by parsed object or by
 * order target, and MarkSortabledObjects flags the requested entries in the full table and makes
 * them share its parsed objects. GetOrderItem then walks dependencies depth-first through those
 * tables, giving each object its own weight plus the largest weight among its dependencies. When
 * it meets a cycle it removes one dependency edge, chosen by object type, records a warning and
 * retries. SortOrderItem then sorts the wrappers in place with a separate comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Provides root methods for ordering
    /// </summary>
    internal class OrderHelper
    {
        /// <summary>
        /// Sort for objects
        /// </summary>
        internal static readonly int SORT_OBJECTS_GROUP_ALL = 1;
        /// <summary>
        /// Sort for objects for order
        /// </summary>
        internal static readonly int SORT_OBJECTS_GROUP_FOR_ORDER = 2;

        /// <summary>
        /// Creates specific parsed item for script creation order
        /// </summary>
        /// <param name="parsedObject"></param>
        /// <returns>OrderParsedObject created instance</returns>
        internal static OrderParsedObject ConvertParsedObjectForSorting(ParsedObject parsedObject)
        {
            return new OrderParsedObject(parsedObject);
        }

        /// <summary>
        /// Process input objects for ordering.
        /// </summary>
        /// <param name="options">CreationOrderOptions instance for processing</param>
        /// <returns>OrderParsedObject list of created objects</returns>
        internal static List<OrderParsedObject> GetObjectsForOrder(ref CreationOrderOptions options)
        {
            var objectsForOrder = new List<OrderParsedObject>();

            // Both arrays must be non-null and of equal length, or an empty list is returned with
            // no error.
            if (options.ForObjects != null && options.ForObjectsClasses != null && options.ForObjects.Length == options.ForObjectsClasses.Length)
            {
                for (var i = 0; i < options.ForObjects.Length; i++)
                {
                    // Element i of the object names is paired with element i of the class array.
                    objectsForOrder.Add(new OrderParsedObject(DatabaseInfo.CreateDependency(options.ForObjects[i], options.ForObjectsClasses[i])));
                }
            }

            return objectsForOrder;
        }

        /// <summary>
        /// Process OrderParsedObject list for object ordering
        /// </summary>
        /// <param name="orderParsedObject">OrderParsedObject instance to add to collection</param>
        /// <returns>OrderItem instance with added data</returns>
        internal static OrderItem ConvertOrderParsedObjectToOrderItem(OrderParsedObject orderParsedObject)
        {
            // The weight is read as stored at call time, so it reflects dependencies only after
            // GetOrderItem has run on this object.
            return new OrderItem(orderParsedObject.ObjectForOrder.ToInternalString(), orderParsedObject.ParsedObject.ObjectType, orderParsedObject.DependencyWeight);
        }


        /// <summary>
        /// Creates concrete dictionary for sorting
        /// </summary>
        /// <param name="objects">List of OrderParsedObject instances</param>
        /// <param name="objectsGroupType">Type of sort</param>
        /// <param name="comparer">Dependency comparer</param>
        /// <returns></returns>
        internal static Dictionary<Dependency, OrderParsedObject> CreateInitObjectsTable(ref List<OrderParsedObject> objects, int objectsGroupType, IEqualityComparer<Dependency> comparer)
        {
            var dict = new Dictionary<Dependency, OrderParsedObject>(comparer);

            // The group type picks the key: ALL keys by ParsedObject and FOR_ORDER keys by
            // ObjectForOrder; any other value yields an empty dictionary.
            if (objectsGroupType == SORT_OBJECTS_GROUP_ALL)
            {
                foreach (var orderParsedObject in objects)
                {
                    // When the comparer treats two entries as equal, the first one is kept and
                    // later ones are dropped.
                    if (!dict.ContainsKey(orderParsedObject.ParsedObject))
                    {
                        dict.Add(orderParsedObject.ParsedObject, orderParsedObject);
                    }
                }
            }
            else if (objectsGroupType == SORT_OBJECTS_GROUP_FOR_ORDER)
            {
                foreach (var orderParsedObject in objects)
                {
                    if (!dict.ContainsKey(orderParsedObject.ObjectForOrder))
                    {
                        dict.Add(orderParsedObject.ObjectForOrder, orderParsedObject);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Marks sorted objects.
        /// </summary>
        /// <param name="allObjectsIdentification">Dictionary of OrderParsedObject where key consists of dependencies</param>
        /// <param name="objectsForOrder">List of OrderParsedObject for sort</param>
        internal static void MarkSortabledObjects(ref Dictionary<Dependency, OrderParsedObject> allObjectsIdentification, IEnumerable<OrderParsedObject> objectsForOrder)
        {
            foreach (var orderParsedObject in objectsForOrder)
            {
                // Requested objects that are not in the full table are left untouched.
                if (allObjectsIdentification.ContainsKey(orderParsedObject.ObjectForOrder))
                {
                    var dict = allObjectsIdentification[orderParsedObject.ObjectForOrder];

                    if (dict != null)
                    {
                        // Requested objects start at base weight 1, and InitDependencyWeight holds
                        // the same value so an interrupted cycle can reset the weight to it.
                        dict.EnabledSort = true;
                        dict.DependencyWeight = 1;
                        dict.InitDependencyWeight = 1;

                        // The requested entry now shares the full table's parsed object, so
                        // dependencies removed while breaking a cycle are seen through both.
                        orderParsedObject.ParsedObject = dict.ParsedObject;
                    }
                }
            }
        }

        /// <summary>
        /// Computes the dependency weight of the object from its dependencies and marks it as sorted.
        /// </summary>
        /// <param name="orderParsedObject">OrderParsedObject instance for sort</param>
        /// <param name="allObjectsIdentification">Dictionary of OrderParsedObject where key consists of dependencies</param>
        /// <param name="objectsForOrderIdentification">Dictionary of ParsedObject where key consists of dependencies</param>
        /// <param name="comparer">Dependency comparer</param>
        /// <param name="itemSet"></param>
        /// <exception cref="OrderCycleException">In case of cycle group</exception>
        /// <returns>The dependency weight of a complete order item.</returns>
        internal static int GetOrderItem(ref OrderParsedObject orderParsedObject,
                                          ref Dictionary<Dependency, OrderParsedObject> allObjectsIdentification,
                                          ref Dictionary<Dependency, OrderParsedObject> objectsForOrderIdentification,
                                          IEqualityComparer<Dependency> comparer, ref OrderItemSet itemSet)
        {
            // A null input yields weight 0, which adds nothing to the caller's Math.Max.
            if (orderParsedObject == null || allObjectsIdentification == null || objectsForOrderIdentification == null)
            {
                return 0;
            }

            // Each object is computed only once; later visits reuse the stored weight.
            if (orderParsedObject.ISSorted)
            {
                return orderParsedObject.DependencyWeight;
            }

            // ISEntered stays true while the object is on the recursion path, so reaching it again
            // means a dependency cycle closes here.
            if (orderParsedObject.ISEntered)
            {
                throw new OrderCycleException(Resources.CYCLEINDEPENDENCIES, orderParsedObject);
            }
            orderParsedObject.ISEntered = true;

            var order = 0;

            if (orderParsedObject.ParsedObject != null)
            {
                for (var i = 0; i < orderParsedObject.ParsedObject.Dependencies.Count; i++)
                {
                    var dependency = orderParsedObject.ParsedObject.Dependencies[i];
                    try
                    {
                        if (allObjectsIdentification.ContainsKey(dependency))
                        {
                            var dependencyParsedObject = allObjectsIdentification[dependency];

                            // A dependency on itself is skipped, so it is not reported as a cycle.
                            if (dependencyParsedObject != null && !dependencyParsedObject.Equals(orderParsedObject))
                            {
                                var dependencyOrder = GetOrderItem(ref dependencyParsedObject, ref allObjectsIdentification, ref objectsForOrderIdentification, comparer, ref itemSet);

                                // Example, assuming each weight starts at 1: if A depends on B and
                                // C, and C depends on D, then D=1, C=1+1=2, B=1 and
                                // A=1+max(1,2)=3.
                                order = Math.Max(order, dependencyOrder);
                            }
                        }
                    }
                    catch (OrderCycleException orderParentCycle)
                    {
                        // Each frame the exception passes through appends its own object, so the
                        // innermost caller is added first and the frame that closes the cycle adds
                        // itself last.
                        orderParentCycle.Cycle.Add(orderParsedObject);

                        if (orderParsedObject.Equals(orderParentCycle.CycleObject))
                        {
                            // At the frame where the cycle closes, one edge is removed and i is
                            // stepped back so the same dependency slot is visited again, because
                            // removal can shift the list or make the retried walk succeed.
                            itemSet.Warnings.AddRange(DecideBreakingPoint(orderParentCycle, comparer));

                            i--;
                        }
                        else
                        {
                            // Intermediate frames restore their weight and clear ISEntered so the
                            // retry can enter them again without a false cycle.
                            orderParsedObject.DependencyWeight = orderParsedObject.InitDependencyWeight;
                            orderParsedObject.ISEntered = false;

                            throw;
                        }
                    }
                }
            }

            // The object's own weight is added to the largest dependency weight.
            orderParsedObject.DependencyWeight = orderParsedObject.DependencyWeight + order;

            // For a sortable object, the result is copied to the order table's entry with the same
            // Object key, and that entry is marked sorted.
            if (orderParsedObject.EnabledSort)
            {
                if (objectsForOrderIdentification.ContainsKey(orderParsedObject.Object))
                {
                    var sortObject = objectsForOrderIdentification[orderParsedObject.Object];

                    if (sortObject != null)
                    {
                        sortObject.DependencyWeight = orderParsedObject.DependencyWeight;
                        sortObject.ISSorted = true;
                    }
                }
            }

            // ISEntered is left set, which is harmless because ISSorted is checked first on any
            // later visit.
            orderParsedObject.ISSorted = true;

            return orderParsedObject.DependencyWeight;
        }

        /// <summary>
        /// Decides break dependency point
        /// </summary>
        /// <param name="exception">OrderCycleException instance</param>
        /// <param name="comparer">Dependency comparer</param>
        /// <returns>List of OrderCycleWarning warnings</returns>
        private static List<BaseWarning> DecideBreakingPoint(OrderCycleException exception, IEqualityComparer<Dependency> comparer)
        {
            var warnings = new List<BaseWarning>();

            // The break point is chosen between the object that closed the cycle and the first
            // object added to Cycle.
            var breakDependency = GetParentBreakDependency(exception.CycleObject, exception.Cycle[0]);

            var breakIndex = -1;

            // If the chosen object is not in Cycle, breakIndex stays -1, nothing is removed and
            // the list comes back empty.
            for (var i = 0; i < exception.Cycle.Count; i++)
            {
                if (comparer.Equals(exception.Cycle[i].Object, breakDependency.Object))
                {
                    breakIndex = i;
                    break;
                }
            }

            OrderParsedObject fromCycleDependency = null;

            // Each Cycle element depends on the one before it, and Cycle[0] depends on
            // CycleObject, so this selects what the break object depends on along the cycle.
            if (breakIndex == 0)
            {
                fromCycleDependency = exception.CycleObject;
            }

            if (breakIndex > 0)
            {
                fromCycleDependency = exception.Cycle[breakIndex - 1];
            }

            if (fromCycleDependency != null)
            {
                if (breakDependency.ParsedObject != null && breakDependency.ParsedObject.Dependencies != null)
                {
                    for (var i = 0; i < breakDependency.ParsedObject.Dependencies.Count; i++)
                    {
                        // Every matching dependency entry is removed, with one warning each, and i
                        // is stepped back to keep the index valid after RemoveAt.
                        if (comparer.Equals(breakDependency.ParsedObject.Dependencies[i], fromCycleDependency.Object))
                        {
                            warnings.Add(new OrderCycleWarning(breakDependency.ParsedObject, fromCycleDependency.Object, exception.Cycle));

                            breakDependency.ParsedObject.Dependencies.RemoveAt(i);
                            i--;
                        }
                    }
                }
            }

            return warnings;
        }

        /// <summary>
        /// Gets break dependency from high level dependency to low level dependency
        /// </summary>
        /// <param name="highItem">OrderParsedObject instance with high order level</param>
        /// <param name="lowItem">OrderParsedObject instance with low order level</param>
        /// <returns>Method returns OrderParsedObject instance used for breaking cycle</returns>
        private static OrderParsedObject GetParentBreakDependency(OrderParsedObject highItem, OrderParsedObject lowItem)
        {
            // The rules run in order and later ones override earlier ones; when none matches, the
            // low item is returned, for example for two tables.
            var orderHighItemType = highItem.ObjectType;
            var orderLowItemType = lowItem.ObjectType;

            var breakHighItemParent = false;

            // A user, role or application role depending on a schema is broken at the principal's
            // side.
            if ((orderHighItemType == ItemClass.User ||
                 orderHighItemType == ItemClass.Role) ||
                orderHighItemType == ItemClass.ApplicationRole)
            {
                if (orderLowItemType == ItemClass.Schema)
                {
                    breakHighItemParent = true;
                }
            }

            if (orderHighItemType == ItemClass.Trigger)
            {
                if (orderLowItemType == ItemClass.Table ||
                    orderLowItemType == ItemClass.View)
                {
                    breakHighItemParent = false;
                }
            }

            // A table or view paired with a trigger is broken at the table or view side.
            if (orderHighItemType == ItemClass.Table ||
                orderHighItemType == ItemClass.View)
            {
                if (orderLowItemType == ItemClass.Trigger)
                {
                    breakHighItemParent = true;
                }
            }

            // Stored procedures, functions and triggers override the earlier rules. For example, a
            // high stored procedure with a low table returns the table, and a high table with a
            // low trigger returns the table.
            var isHighProcessingCommandObject = orderHighItemType == ItemClass.StoredProc ||
                                                orderHighItemType == ItemClass.UserFunc ||
                                                orderHighItemType == ItemClass.Trigger ||
                                                orderHighItemType == ItemClass.DDLTrigger;
            var isLowProcessingCommandObject = orderLowItemType == ItemClass.StoredProc ||
                                                orderLowItemType == ItemClass.UserFunc ||
                                                orderLowItemType == ItemClass.Trigger ||
                                                orderLowItemType == ItemClass.DDLTrigger;

            if (isHighProcessingCommandObject && !isLowProcessingCommandObject)
            {
                breakHighItemParent = false;
            }
            else if (!isHighProcessingCommandObject && isLowProcessingCommandObject)
            {
                breakHighItemParent = true;
            }

            return breakHighItemParent ? highItem : lowItem;
        }

        /// <summary>
        /// Orders items by order weight and dependency comparers
        /// </summary>
        /// <param name="objectsForOrder">List of OrderParsedInstances for sort</param>
        /// <param name="reverseOrder">Enabled reverse order algorithm</param>
        /// <param name="generalPresort">General presort</param>
        internal static void SortOrderItem(ref List<OrderParsedObject> objectsForOrder, bool reverseOrder, ItemClass[] generalPresort)
        {
            // The ordering rules come from OrderParseObjectsComparer; List.Sort is not stable, so
            // items that compare equal may change their relative order.
            var sortObjectsComparer = new OrderParseObjectsComparer(reverseOrder, generalPresort);

            objectsForOrder.Sort(sortObjectsComparer);
        }

        /// <summary>
        /// Clones objects deep inside
        /// </summary>
        /// <param name="objects">ParsedObject enumerable</param>
        /// <returns>List of cloned ParsedObject objects</returns>
        internal static IEnumerable<ParsedObject> FullCloneObjects(IEnumerable<ParsedObject> objects)
        {
            IList<ParsedObject> clonedObjects = new List<ParsedObject>();

            // Each clone is collected at once into a new list, so later changes to the source
            // sequence do not affect the result.
            foreach (ParsedObject obj in objects)
            {
                var clonedObj = obj.Clone();

                clonedObjects.Add(clonedObj);
            }

            return clonedObjects;
        }
    }
}
