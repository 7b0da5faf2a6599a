/*
 * Adds a single read-only ConsolidationType to the IDbForecastNodeId members.
 */
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ConsolidationOptions : IDbForecastNodeId
    {
        ConsolidationType ConsolidationType { get; }

    }
}
