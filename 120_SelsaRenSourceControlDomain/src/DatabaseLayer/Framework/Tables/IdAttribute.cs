/*
 * Declares a marker attribute with no members and no usage restrictions.
 */
using System;

namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public class IdAttribute : Attribute
    {
    }
}
