/*
 * Forecast header built on IDbForecastNodeId, IDbUnique and IDbPassword, and every member it adds
 * is read-only. It holds the start date and number of years, period indices, cycle and period
 * frequencies, report labels, and integration and status enums.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Forecast : IDbForecastNodeId, IDbUnique, IDbPassword
    {
        DateTime ForecastStartDate { get; }
        Int32 NumberOfYears { get; }
        Int32 FirstDataPeriodIndex { get; }
        Frequency CycleFrequency { get; }
        Frequency PeriodFrequency { get; }
        Int32 CurrentActualsIndex { get; }
        String SubHeading { get; }
        Boolean UseMonthNumbersOnReports { get; }
        InputDataBase InputDataBase { get; }
        SoftwareIntegrationType SoftwareIntegrationType { get; }
        /// <summary>
        /// Owner, UserGroup and UsingBy are Guid values, not the Int32? node ids that other tables
        /// use for links.
        /// </summary>
        Guid Owner { get; }
        Guid UserGroup { get; }
        Guid UsingBy { get; }
        String CompanyName { get; }
        ForecastStatus ForecastStatus { get; }
        String Tag { get; }
        String AdditionalTag { get; }
        Int32 FirstDCPeriodIndex { get; }
    }
}
