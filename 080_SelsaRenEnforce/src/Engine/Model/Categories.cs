/*
 * Holds the rule base's categories and fills them from, or writes them back to, a DsRulebase
 * dataset. Load replaces the whole contents from the Category table, Save asks each category to
 * write itself into the dataset, and GetByID looks one up by its numeric ID.
 */
using System.Data;

namespace SelsaRen.Enforce.Engine.Model
{
    public sealed class Categories : ModelCollection<string, Category>
    {
        internal Categories()
        { }

        public override Category NewItem
        {
            get { return new Category(); }
        }

        /// <summary>
        /// Linear scan that returns the first category with a matching ID, or null when none
        /// matches.
        /// </summary>
        public Category GetByID(int anID)
        {
            Category cat = null;
            foreach (var item in this)
            {
                if (item.ID == anID)
                {
                    cat = item;
                    break;
                }
            }
            return cat;
        }

        internal override void Load(DataSet ds)
        {
            // The explicit cast throws InvalidCastException if ds is not a DsRulebase.
            DsRulebase dsRulebase = (DsRulebase)ds;
            // Clearing first makes Load a full replacement, so loading twice does not duplicate
            // categories.
            Clear();
            foreach (DsRulebase.CategoryRow row in dsRulebase.Category)
            {
                var cat = new Category();
                cat.Load(row);
                Add(cat);
            }
        }

        internal override void Save(DataSet ds)
        {
            DsRulebase dsRulebase = (DsRulebase)ds;
            foreach (var item in this)
            {
                item.Save(dsRulebase);
            }
        }
    }
}
