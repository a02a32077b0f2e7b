/*
 * Defines a row as an enumerable set of fields, reachable by column id or name and tied to its
 * owning table and slot.
 */
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Engine
{
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public interface IRow : IEnumerable<IField>
    {
        /// <summary>
        /// These keys come from a SortedDictionary, so column ids enumerate in ascending order.
        /// </summary>
        SortedDictionary<int, IField>.KeyCollection ColumnIds { get; }
        /// <summary>
        /// Fields enumerate in the same ascending column id order as ColumnIds.
        /// </summary>
        SortedDictionary<int, IField>.ValueCollection Fields { get; }
        int Count { get; }
        bool IsValid { get; }
        IField this[int columnId] { get; }
        IField this[string columnName] { get; }
        ushort SlotId { get; }
        ITable Table { get; }
    }
}
