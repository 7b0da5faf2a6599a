/*
 * Derivation row with read-only, nullable links to section, record, budget data, currency and
 * sales tax rate nodes.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Derivation : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Int32? BudgetDataNodeId { get; }
        Int32? CurrencyNodeId { get; }
        Int32? SalesTaxRateNodeId { get; }
    }
}
