/*
 * Reads one column value and returns it boxed as Object.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    internal delegate Object OnReadColumnData();
}
