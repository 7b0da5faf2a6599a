/*
 * Formula header tied to a nullable budget data node, with negate, accumulate and average-by-total
 * flags and an IncludeType.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_FormulaDetails : IDbForecastNodeId
    {
        Int32? BudgetDataNodeId { get; }

        Boolean NegateValues { get; }
        Boolean AccumulateValues { get; }
        IncludeType IncludeType { get; }
        Boolean AvgByTotal { get; }
    }
}
