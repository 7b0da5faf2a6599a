/*
 * Generic tree node row built directly on IDbTable: type, name, level and order indices, a
 * nullable ParentNodeId, a description and three custom strings.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Node : IDbTable
    {
        NodeType NodeType { get; }
        String Name { get; }
        Int32 LevelIndex { get; }
        Int32 OrderIndex { get; }
        Int32? ParentNodeId { get; }
        String Description { get; }
        String Custom1 { get; }
        String Custom2 { get; }
        String Custom3 { get; }
    }
}
