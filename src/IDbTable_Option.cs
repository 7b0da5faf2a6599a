using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// Option row whose StoredValue is nullable and can be set.
    /// </summary>
    public interface IDbTable_Option : IDbForecastNodeId
    {
        Int32? RecordNodeId { get; }
        Int32? BudgetDataNodeId { get; } //added by refactoring to be compliant with # of fields in other tables that who derived from FORECAST_BASE_FIELDS

        NodeType OptionType { get; }
        Decimal? StoredValue { get; set; }
    }
}
