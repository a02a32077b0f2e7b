/*
 * A registered server; Databases is a public field that is null until FillData fills it.
 */
using System.Collections.Generic;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class RegServer
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<RegDatabase> Databases;
    }
}
