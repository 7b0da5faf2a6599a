/*
 * Input data row with nullable links to section, record, budget data, derivation and currency
 * nodes, plus enums for base, unit, input type and derivation type.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_InputData : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Int32? BudgetDataNodeId { get; }
        Int32? DerivationNodeId { get; }
        Int32? CurrencyNodeId { get; }

        InputDataBase InputDataBase { get; }
        InputDataUnit InputDataUnit { get; }
        NodeType InputDataType { get; }
        NodeType DerivationType { get; }
    }
}
