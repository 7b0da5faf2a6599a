/*
 * Hot link record: a data source id and type, nullable source and target node ids, a table name,
 * and nullable row, column and two custom indices that can each be left null. It also holds a
 * negate flag and a SelectionDirection.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_HotLinkDetails : IDbForecastNodeId
    {
        Int32? HotLinkDataSourceNodeId { get; }
        NodeType HotLinkDataSourceType { get; }
 
        Boolean NegateData { get; }
        Int32? SourceNodeId { get; }
        Int32? TargetNodeId { get; }
        String TableName { get; }
        Int32? RowIndex { get; }
        Int32? ColumnIndex { get; }
        Int32? CustomIndex1 { get; }
        Int32? CustomIndex2 { get; }
        SelectionDirection SelectionDirection { get; }
    }
}
