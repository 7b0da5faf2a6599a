/*
 * Read-only budget result row with nullable links to section, record, budget data, currency and
 * budget nodes, plus two NodeType tags.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_BudgetResult : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Int32? BudgetDataNodeId { get; }
        Int32? CurrencyNodeId { get; }
        Int32? BudgetNodeId { get; }
        NodeType BudgetDataType { get; }
        NodeType BudgetType { get; }
    }
}
