/*
 * Adds nullable section and record links and two Int32 indices, DefaultIndex and SelectedIndex,
 * all read-only.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_EntityCollection : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Int32 DefaultIndex { get; }
        Int32 SelectedIndex { get; }
    }
}
