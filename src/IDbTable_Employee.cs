/*
 * Read-only employee row: nullable links to section, record, budget data, pension and NI scheme
 * nodes; Decimal headcount, hours and allowance; a wage-rate Frequency; and a FromPeriodIndex to
 * ToPeriodIndex range.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Employee : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Int32? BudgetDataNodeId { get; }
        Decimal NumberOfEmployees { get; }
        Decimal HoursPerWeek { get; }
        Int32 FromPeriodIndex { get; }
        Int32 ToPeriodIndex { get; }
        Int32? PensionSchemeNodeId { get; }
        Frequency GrossWagesRateFrequency { get; }
        Int32? NISchemeNodeId { get; }
        Decimal Allowance { get; }
    }
}
