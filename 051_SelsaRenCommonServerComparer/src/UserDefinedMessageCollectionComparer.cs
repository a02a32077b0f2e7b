/*
 * Pairs user-defined messages of two collections by their ID and Language together and produces
 * one ComparedObject per distinct pair. A first pass walks master: each message that target also
 * holds is compared through the factory's UserDefinedMessage comparer, and the rest are reported
 * as Master-only. A second pass walks target and reports only the keys master lacks as
 * Target-only, so matched messages appear once.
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
    public class UserDefinedMessageCollectionComparer : IBaseCollectionComparer
    {
        #region IBaseCollectionComparer

        public IEnumerable<ComparedObject> CompareObjects(Object master, Object target, ComparisonOptions options)
        {
            // The casts happen outside the try block, so an argument of the wrong type throws to
            // the caller.
            return CompareObjects((UserDefinedMessageCollection)master, (UserDefinedMessageCollection)target, options);
        }

        #endregion

        #region CompareObjects

        public IEnumerable<ComparedObject> CompareObjects(UserDefinedMessageCollection master, UserDefinedMessageCollection target, ComparisonOptions options)
        {
            List<ComparedObject> resultSet = new List<ComparedObject>();

            try
            {
                // Code below shows all items from master collection
                Type masterCollectionType = typeof(UserDefinedMessage);
                ObjectType masterCollectionObjectType = ObjectTypeHelper.GetObjectType(masterCollectionType);
                IBaseComparer masterCollectionComparer = ComparerFactory.GetObjectComparer(masterCollectionType);

                foreach (UserDefinedMessage masterObject in master)
                {
                    var targetObject = default(UserDefinedMessage);
                    int id = masterObject.ID;
                    string language = masterObject.Language;
                    // The same ID in two languages counts as two separate keys. For example, if
                    // master holds (1, "A") and target holds (1, "A") and (1, "B"), the result is
                    // one compared entry and one Target-only entry for (1, "B").
                    if (target.Contains(id, language))
                    {
                        targetObject = target[id, language];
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

                // Code below shows all items from target collection
                foreach (UserDefinedMessage targetObject in target)
                {
                    int id = targetObject.ID;
                    string language = targetObject.Language;

                    // Only keys absent from master are added here; keys present in both were
                    // already reported by the first pass.
                    if (!master.Contains(id, language))
                    {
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
            }
            catch (Exception ex)
            {
                // Failures go to ExceptionHandler.Handle; if that returns, whatever results both
                // passes had added so far are returned.
                ExceptionHandler.Handle(ex);
            }
            return resultSet;
        }
 
        #endregion
    }
}
