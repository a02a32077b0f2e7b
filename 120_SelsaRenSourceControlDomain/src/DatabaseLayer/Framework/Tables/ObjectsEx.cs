/*
 * Adds a post time and a typed SqlObjClass value to the Objects row alongside its string
 * ObjectType.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC.Enums;
using System;
using System.Security.AccessControl;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class ObjectsEx : Objects {
        public DateTime PostTime { get; set; }
        public SqlObjClass Type { get; set; }
    }
}
