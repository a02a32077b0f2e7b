/*
 * Compares a master value with a target value and returns an Int32 result.
 */
using System;

namespace SelsaRen.DataDiff.Engine.Data
{
    internal delegate Int32 OnColumnCompareDelegate(Object masterValue, Object targetValue);
}
