/*
 * Pairs partitions of two collections purely by position and returns one ComparedObject per index.
 * Index i of master is compared with index i of target through the comparer the factory returns
 * for PhysicalPartition. Leftover master items are reported as Master-only and leftover target
 * items as Target-only. The untyped overload casts its arguments and forwards to the typed one.
 */
using System;
using SelsaRen.Common.Shared;
using SelsaRen.Common.ServerComparer;
using SelsaRen.Common.ServerComparer.Helpers;
using SelsaRen.Common.ServerComparer.Interfaces;
using SelsaRen.Common.ServerLoader;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerComparer
{
    public class PhysicalPartitionCollectionComparer : IBaseCollectionComparer
    {
        #region IBaseCollectionComparer

        public IEnumerable<ComparedObject> CompareObjects(Object master, Object target, ComparisonOptions options)
        {
            // The casts run outside the try block, so an argument of the wrong type throws to the
            // caller instead of reaching ExceptionHandler.
            return CompareObjects((PhysicalPartitionCollection)master, (PhysicalPartitionCollection)target, options);
        }

        #endregion

        #region CompareObjects

        public IEnumerable<ComparedObject> CompareObjects(PhysicalPartitionCollection master, PhysicalPartitionCollection target, ComparisonOptions options)
        {
            List<ComparedObject> resultSet = new List<ComparedObject>();

            try
            {
                // Code below shows all items from master collection
                Type masterCollectionType = typeof(PhysicalPartition);
                ObjectType masterCollectionObjectType = ObjectTypeHelper.GetObjectType(masterCollectionType);
                IBaseComparer masterCollectionComparer = ComparerFactory.GetObjectComparer(masterCollectionType);

                for (int i = 0; i < master.Count; i++)
                {
                    PhysicalPartition masterObject = master[i];
                    PhysicalPartition targetObject = null;
                    // With a master of 4 and a target of 2, indexes 2 and 3 get a null target and
                    // are reported as Master-only. A null element inside the target's range is
                    // treated the same way.
                    if (i < target.Count)
                    {
                        targetObject = target[i];
                    }

                    if (targetObject == null)
                    {
                        var comparedObject = new ComparedObject
                        {
                            Type = masterCollectionObjectType,
                            MasterObject = masterObject,
                            TargetObject = null,
                            Result = ComparisonResult.Master
                        };

                        resultSet.Add(comparedObject);
                    }
                    else
                    {
                        resultSet.Add(masterCollectionComparer.CompareObjects(masterObject, targetObject, options));
                    }
                }

                // With a master of 3 and a target of 5 this loop runs twice, reporting target[3]
                // and target[4]. When target is not longer than master the count is zero or
                // negative and the loop does not run.
                for (int i = 0; i < target.Count - master.Count; i++)
                {
                    PhysicalPartition targetObject = target[master.Count + i];
                    var comparedObject = new ComparedObject
                    {
                        Type = masterCollectionObjectType,
                        MasterObject = null,
                        TargetObject = targetObject,
                        Result = ComparisonResult.Target
                    };

                    resultSet.Add(comparedObject);
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null collection, is handed to ExceptionHandler.Handle; if
                // that returns, the partial list built so far is returned.
                ExceptionHandler.Handle(ex);
            }
            return resultSet;
        }
 
        #endregion
    }
}
