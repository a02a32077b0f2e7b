using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Shared.Event.Operation;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// Provides mapping between main data retrieving and categorization.
    /// </summary>
    public static partial class Mappings
    {
        /// <summary>
        /// Retrives model for tree operations filters.
        /// </summary>
        /// <param name="visibleOperations">Operations for given filter source</param>
        /// <param name="selectedOperations">Operations that should have marked checks</param>
        /// <param name="treeOperationItems">Inmemory array of all Operations</param>
        /// <returns></returns>
        public static List<TreeOperationCategory> GetOperationFilterModel(IEnumerable<OperationType> visibleOperations, IEnumerable<OperationType> selectedOperations, Dictionary<OperationType, TreeOperationType> treeOperationItems)
        {
            var categories = new List<TreeOperationCategory>();
            // Intersect removes duplicates, so an operation repeated in visibleOperations is
            // listed once.
            var visibleSubCategories = visibleOperations.Intersect(SubCategoryPerOperationType.Keys).ToList(); //Retrieves operation types with inserted sub category
            var visibleCategories = visibleOperations.Except(visibleSubCategories); //Operation types visible without sub category
            // Categories keep the order of OperationTypePerCategory, and a category is skipped
            // when none of its operations are visible.
            var visibleOperationCategories = OperationTypePerCategory.Where(item => item.Value.Intersect(visibleOperations).Any()).Select(item => item.Key); //All visible operation categories

            foreach (var category in visibleOperationCategories) //Clasifies main category with subcategories
            {
                var visibleMainCategoryOperations = visibleOperations.Intersect(OperationTypePerCategory[category]).ToList();
                var visibleMainCategoryWithoutSubOperations = visibleCategories.Intersect(visibleMainCategoryOperations).ToList();
                var visibleMainCategorySubOperations = visibleSubCategories.Intersect(visibleMainCategoryOperations).ToList();
                // Only the Ddl category keeps subcategories. It gets every subcategory, including
                // ones with no visible operations, which then appear empty.
                var visibleMainCategorySubCategories = OperationTypePerSubCategory.Keys.ToArray();

                if (category != OperationCategory.Ddl)
                {
                    // Every category other than Ddl shows all its visible operations in one flat
                    // list, ignoring the subcategory split.
                    visibleMainCategoryWithoutSubOperations = visibleMainCategoryOperations;
                    visibleMainCategorySubCategories = new OperationSubCategory[] { };
                }

                categories.Add(new TreeOperationCategory(category, GetTreeOperationTypes(visibleMainCategoryWithoutSubOperations, selectedOperations, treeOperationItems), GetTreeOperationSubCategories(visibleMainCategorySubCategories, visibleMainCategorySubOperations, selectedOperations, treeOperationItems)));
            }

            return categories.ToList();
        }

        /// <summary>
        /// Builds sub category objects from operation item list
        /// </summary>
        /// <param name="subCategories">Sub categories visible</param>
        /// <param name="operationsInSubCategories">Visible items that are in sub category</param>
        /// <param name="selectedOperations">List of operations that should be checked</param>
        /// <param name="treeOperationItems">In-memory full tree operation collection</param>
        /// <returns></returns>
        public static IEnumerable<TreeOperationSubCategory> GetTreeOperationSubCategories(IEnumerable<OperationSubCategory> subCategories, IEnumerable<OperationType> operationsInSubCategories, IEnumerable<OperationType> selectedOperations, Dictionary<OperationType, TreeOperationType> treeOperationItems)
        {
            // ToList builds the subcategories now. Indexing OperationTypePerSubCategory throws if
            // a subcategory has no entry in it.
            return subCategories.Select(subCategory => new TreeOperationSubCategory(subCategory, GetTreeOperationTypes(operationsInSubCategories.Intersect(OperationTypePerSubCategory[subCategory]), selectedOperations, treeOperationItems))).ToList();
        }

        /// <summary>
        /// Creates a list of items tree operations based on mapping, with existent operations as selected.
        /// </summary>
        /// <param name="operationsInCategory">List of operations that categorization should be done upon</param>
        /// <param name="selectedOperations">List of operations that should have selected rule</param>
        /// <param name="treeOperationItems">Inmemory object of all Operations</param>
        /// <returns></returns>
        public static IEnumerable<TreeOperationType> GetTreeOperationTypes(IEnumerable<OperationType> operationsInCategory, IEnumerable<OperationType> selectedOperations, Dictionary<OperationType, TreeOperationType> treeOperationItems)
        {
            // Select hands back the same instances stored in treeOperationItems, so setting
            // IsSelected below changes the shared dictionary entries, and re-enumerating yields
            // those same objects with their flags. An operation missing from the dictionary throws
            // KeyNotFoundException.
            IEnumerable<TreeOperationType> treeOperationTypes = operationsInCategory.Select(o => treeOperationItems[o]);
            foreach (TreeOperationType treeOperationType in treeOperationTypes)
            {
                // This overwrites any flag set when the dictionary was built, so the
                // selectedOperations passed here decide what is checked.
                treeOperationType.IsSelected = selectedOperations.Contains(treeOperationType.Operation);
            }

            return treeOperationTypes;
        }

        /// <summary>
        /// Returns dictionary with all the operations that exist from predefinition from OperationType and based on that builds dictionary
        /// </summary>
        /// <param name="selectedOperations">List of operations that should be marked as selected</param>
        /// <returns></returns>
        public static Dictionary<OperationType, TreeOperationType> GetAllTreeOperations(IEnumerable<OperationType> selectedOperations)
        {
            // ToDictionary throws ArgumentException if AllOperationTypes holds the same operation
            // twice.
            return
                Mappings.AllOperationTypes.Select(o => new TreeOperationType
                {
                    Operation = o,
                    IsSelected = selectedOperations.Contains(o)
                }).ToDictionary(k => k.Operation, v => v);
        }
    }
}
