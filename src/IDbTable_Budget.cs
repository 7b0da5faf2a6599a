/*
 * Forecast-linked budget row with a node-type tag, enabled flag, version number, timestamps and a
 * start/end index pair.
 */
using Dalrilia.Common;
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Budget : IDbForecastNodeId
    {
        // Data Members
        NodeType BudgetType { get; }
        bool IsEnabled { get; }
        int VersionNumber { get; }
        /// <summary>
        /// Only the two timestamps have setters here; every other member is read-only through this
        /// contract.
        /// </summary>
        DateTime Created { get; set; }
        DateTime LastUpdated { get; set; }

        // Index
        int StartIndex { get; }
        int EndIndex { get; }
    }
}
