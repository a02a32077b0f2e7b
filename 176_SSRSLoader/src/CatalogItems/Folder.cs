/*
 * Folder catalog item whose children are fetched from DataOrigin on first use and kept for later
 * reads. It has no definition XML, and saving it creates a matching directory instead of writing a
 * file.
 */
using System.Collections.Generic;
using System.IO;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Interfaces;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItems
{
    public class Folder : CatalogItemBase, IFolder
    {
        /// <summary>
        /// Filled once by ReloadChildren. m_childrenAreLoaded stops a second fetch, which would
        /// otherwise append duplicates to this list.
        /// </summary>
        private readonly List<ICatalogItem> m_children = new List<ICatalogItem>();

        private bool m_childrenAreLoaded;


        public Folder(string path, Context context)
            : base(path, context)
        {
        }

        public Folder(string path, Context context, ICatalogItem parent)
            : base(path, context, parent)
        {
        }

        public Folder(SoapSvc2010.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public Folder(SoapSvc2010.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        public Folder(SoapSvc2006.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public Folder(SoapSvc2006.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        public Folder(SoapSvc2005.CatalogItem kernel, Context context)
            : base(kernel, context)
        {
        }

        public Folder(SoapSvc2005.CatalogItem kernel, Context context, ICatalogItem parent)
            : base(kernel, context, parent)
        {
        }

        /// <summary>
        /// Each read wraps the loaded list in a new CatalogItemSet. An empty result still marks the
        /// folder as loaded, so DataOrigin is not asked again.
        /// </summary>
        public override ICatalogItemSet Children
        {
            get
            {
                if (!m_childrenAreLoaded)
                {
                    ReloadChildren();
                }

                return new CatalogItemSet(m_children);
            }
        }

        public override System.Xml.Linq.XElement DefinitionXml => null;

        /// <summary>
        /// Creates folderPath joined with Name; CreateDirectory does nothing when the directory
        /// already exists. Children are not saved by this call.
        /// </summary>
        public override void SaveToFolder(string folderPath)
        {
            string thisFolderPath = System.IO.Path.Combine(folderPath, Name);

            Directory.CreateDirectory(thisFolderPath);
        }

        private void ReloadChildren()
        {
            IEnumerable<ICatalogItem> children = DataOrigin.GetChildren(this);
                
            m_children.AddRange(children);

            SetChildrenAreLoaded();
        }

        private void SetChildrenAreLoaded()
        {
            m_childrenAreLoaded = true;
        }
    }
}
