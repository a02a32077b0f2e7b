/*
 * Plain data holder for a bound column's name, length, type, parent name and parent owner. Its
 * strings start empty rather than null.
 */
using System;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.Logging;


namespace  SelsaRen.Common.Documenter.Classes.Objects
{
    public class BoundColumn
    {
        public uint Length { get; set; }
       
        public string Name { get; set; } = string.Empty;

        public string ParentName { get; set; } = string.Empty;

        public string ParentOwner { get; set; } = string.Empty;

        public string Type { get; set; } = string.Empty;
    }
}
