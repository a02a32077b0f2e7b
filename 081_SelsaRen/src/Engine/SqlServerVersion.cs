/*
 * Values rise with each release, so versions can be compared numerically; Unknown is zero, the
 * enum default.
 */
using System.Reflection;

namespace SelsaRen.Engine
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public enum SqlServerVersion
    {
        Unknown = 0,
        /// <summary>
        /// 0x46 equals 70, which keeps the order ascending below Sql2000's 80.
        /// </summary>
        Sql7 = 0x46,
        Sql2000 = 80,
        Sql2005 = 90,
        Sql2008 = 100,
        Sql2008R2 = 105,
        Sql2012 = 110,
        Sql2014 = 120,
        Sql2016 = 130,
        Sql2017 = 140,
        Sql2019 = 150
    }
}
