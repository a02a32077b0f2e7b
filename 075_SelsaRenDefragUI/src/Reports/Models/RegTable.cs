/*
 * A registered table linked to a database by DatabaseId. Indexes is a public field that is null
 * until FillData assigns it.
 */
using System.Collections.Generic;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class RegTable
    {
        public string DatabaseId { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public List<RegIndex> Indexes;
    }
}
