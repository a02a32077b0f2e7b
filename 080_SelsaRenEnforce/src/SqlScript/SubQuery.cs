/*
 * Classifies a subquery by the predicate it sits in. FindPredicate climbs from the subquery's node
 * to the nearest enclosing predicate and gives up at any statement node. SubQueryKind reads the
 * operator from that predicate's text. LinkedColumns takes the predicate's first word as the outer
 * column unless the kind is Delivered or Exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public class SubQuery: SelectStatement
    {
        public SubQuery(StatementBuilder builder): base(builder) { }

        public string[] LinkedColumns => LazyLoadedLinkedColumns();

        public SubQueryKind SubQueryKind => LazyLoadedSubQueryKind();

        private string FindPredicate()
        {
            if (Parent == null) return null;
            
            XmlElement st = Stick.SingleStick("..");

            // The climb checks each ancestor in turn. Reaching a predicate ends it, while passing
            // a node whose name ends in 'statement' means there is no predicate, and the result is
            // null.
            while (st != null && st.Name != "predicate")
            {
                st = st.SingleStick("..");
                if (st.Name.EndsWith("statement")) return null;
            } //while

            return st?.Text().NormalizeSpaces();
        } //FindPredicate()
        
        private string[] LazyLoadedLinkedColumns()
        {
            List<string> res = new List<string>();

            string predicate = FindPredicate();

            // The linked column is the text before the first space found from index 1, so 't.id IN
            // (SELECT id FROM x)' gives 't.id'.
            if (predicate != null &&
                SubQueryKind != SubQueryKind.Delivered &&   //Данная сущность может использоваться и в FROM, и в SELECT, и в GROUPBY без связанных столбцов
                SubQueryKind != SubQueryKind.Exists)
                res.Add(predicate.Substring(0, predicate.IndexOf(' ', 1)));

            return res.ToArray();
        } //LazyLoadedLinkedColumns()

        private SubQueryKind LazyLoadedSubQueryKind()
        {
            string predicate = FindPredicate();

            if (predicate != null)
            {            
                predicate = predicate.ToLower();

                if (predicate.StartsWith("not exists")) return SubQueryKind.NotExists;
                if (predicate.StartsWith("exists")) return SubQueryKind.Exists;

                // Skips the first word and its space, so 't.id = any (select ...)' leaves '= any
                // (select ...)' and gives Any. With no space, IndexOf gives -1 and the whole
                // predicate is tested.
                string s = predicate.Substring(predicate.IndexOf(' ', 1) + 1);
                // Only the '=' forms of ANY, SOME and ALL are recognised, with or without a space;
                // other operators such as '> any' fall through to Delivered.
                if (s.StartsWith("= any")) return SubQueryKind.Any;
                if (s.StartsWith("=any")) return SubQueryKind.Any;
                if (s.StartsWith("= some")) return SubQueryKind.Some;
                if (s.StartsWith("=some")) return SubQueryKind.Some;
                if (s.StartsWith("= all")) return SubQueryKind.All;
                if (s.StartsWith("=all")) return SubQueryKind.All;
                if (s.StartsWith("not in")) return SubQueryKind.NotIn;
                if (s.StartsWith("in")) return SubQueryKind.In;
            }
            
            return SubQueryKind.Delivered; //Выбирается всегда, например, FROM (SELECT* FROM Table), SELECT(SELECT* FROM SourceTable AS Source), GROUPBY(SELECT* FROM SourceTable AS Source GROUP BY) и др.
        } //LazyLoadedSubQueryKind()
    } //class SubQuery
} //namespace SelsaRen.Enforce.SqlScript
