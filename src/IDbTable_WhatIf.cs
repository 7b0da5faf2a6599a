/*
 * Ties a Decimal what-if multiplier to nullable what-ifable and budget node ids.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_WhatIf : IDbForecastNodeId
    {
        Int32? WhatIfableNodeId { get; }
        Int32? BudgetNodeId { get; } 

        Decimal Multiplier { get; }
    }
}
