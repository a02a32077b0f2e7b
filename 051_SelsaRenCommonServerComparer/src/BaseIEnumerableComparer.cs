using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.ServerComparer.Helpers;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Matches two collections by name and reports each object as Master-only, Target-only or
    /// compared.
    /// </summary>
    public abstract class BaseIEnumerableComparer<Src, Col> : IBaseCollectionComparer
		where Col : IEnumerable<Src>, IEnumerable
    {
        public IEnumerable<ComparedObject> CompareObjects(object master, object target, ComparisonOptions options)
        {
            // An argument of another type throws InvalidCastException here, outside the try block
            // below.
            return CompareObjects((Col)master, (Col)target, options);
        }

        public IEnumerable<ComparedObject> CompareObjects(Col master, Col target, ComparisonOptions options)
        {

            List<ComparedObject> coResultSet = new List<ComparedObject>();

            // When both collections are null there is nothing to compare, so an empty list is
            // returned rather than null.
            if (master == null && target == null)
            {
                return coResultSet;
            }
            try
            {

                // Each call builds fresh lookup caches, so no cached names carry over between
                // collections.
                Dictionary<string, Src> cacheTarget = new Dictionary<string, Src>();
                Dictionary<string, Src> cacheMaster = new Dictionary<string, Src>();

                Type t = typeof(Src);
                ObjectType type = ObjectTypeHelper.GetObjectType(t);
                // The object type and element comparer are resolved once per collection, not once
                // per element.
                IBaseComparer baseComparer = ComparerFactory.GetObjectComparer(t);


                // going throughs objects in master collection
                // getting mapping object in target
                // comparing objects (there are three available outcomes: master, target, equal)
                if (master != null)
                foreach (Src m in master)
                {
                    Src o = default(Src);
                    string sName = GetName(m);
                    string sSchema = GetSchema(m);

                    // getting mapping object from target collection
                    o = target == null ? default(Src) : GetMappingObj(target, sName, options, cacheMaster, sSchema);
                    
                    //if mapping object is null, master only
                    //else comparing
                    if (o == null)
                    {
                        ComparedObject co1 = new ComparedObject();
                        co1.Type = type;
                        co1.MasterObject = m;
                        co1.TargetObject = null;
                        co1.Result = ComparisonResult.Master;
                        coResultSet.Add(co1);
                    }
                    else
                    {
                        // Matched pairs are reported only in this first pass. The second pass adds
                        // only objects found on the target side alone, so no pair appears twice.
                        coResultSet.Add(baseComparer.CompareObjects(m, o, options));
                    }
                }

                // going to target and looking for locatation of the object in master
                // selecting only target objects
                if (target != null)
                foreach (Src t1 in target)
                {
                    string sName = GetName(t1);
                    string sSchema = GetSchema(t1);
                    Src m = master == null ? default(Src) : GetMappingObj(master, sName, options, cacheTarget, sSchema);
                    if (m == null)
                    {
                        ComparedObject co1 = new ComparedObject();
                        co1.Type = type;
                        co1.MasterObject = null;
                        co1.TargetObject = t1;
                        co1.Result = ComparisonResult.Target;
                        coResultSet.Add(co1);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure during matching is passed to ExceptionHandler. The results gathered
                // up to that point are still returned.
                ExceptionHandler.Handle(ex);
            }

            return coResultSet;
        }

        /// <summary>
        /// The default is no schema. Overrides can supply one for objects whose names are scoped by
        /// a schema.
        /// </summary>
        public virtual string GetSchema(Src obj)
        {
            return null;
        }

        // these two abstracts are here for a reason ... we want to get
        // object using name not using [index] or [id]
        // if we would be using indexes and objects would be out of order
        // then we would not be able to do comparision in proper manner
        public abstract string GetName(Src obj);
        public abstract Src GetMappingObj(Col target, string name, ComparisonOptions options, Dictionary<string, Src> cache, string schema = null);
    }
}
