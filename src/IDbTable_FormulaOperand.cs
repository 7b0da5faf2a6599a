/*
 * One formula operand: a parent formula details node, an Int32 OrderIndex, a Decimal constant and
 * an operator NodeType.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_FormulaOperand : IDbForecastNodeId
    {
        Int32? BudgetDataNodeId { get; }
        Int32? FormulaDetailsNodeId { get; }
        Int32 OrderIndex { get; }
        Decimal DecimalValue { get; }
        NodeType OperatorType { get; }
    }
}
