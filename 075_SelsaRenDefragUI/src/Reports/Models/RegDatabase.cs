/*
 * A registered database linked to a server by ServerId. Tables is a public field that stays null
 * until FillData assigns it.
 */
using System.Collections.Generic;

namespace SelsaRen.Defrag.UI.Reports.Models
{
    public class RegDatabase
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ServerId { get; set; }
        public List<RegTable> Tables;
    }
}
