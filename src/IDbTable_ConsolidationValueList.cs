/*
 * Read-only consolidation value row. Unlike most tables here, its node ids are non-nullable Int32,
 * and it carries a name path, currency text, a period Index and a Decimal Value.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ConsolidationValueList : IDbNodeId
    {
		Int32 ConsolidationNodeId { get; }
		Int32 SectionNodeId { get; }
		Int32 RecordNodeId { get; }
		Int32 BudgetDataNodeId { get; }
		Int32 BankNodeId { get; }
		Int32 BudgetNodeId { get; }
		Int32 CurrencyNodeId { get; }
		String NodePathByName { get; }
        NodeType BudgetType { get; }
        NodeType BudgetDataType { get; }
		String Currency { get; }
		Int32 Index { get; }
        Decimal Value { get; }
    }
}
