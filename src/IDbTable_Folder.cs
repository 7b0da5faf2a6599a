/*
 * Adds read-only, nullable section and parent node ids to IDbForecastNodeId.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Folder : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? ParentNodeId { get; }
    }
}
