/*
 * Forecast record row: nullable links to section, currency, bank, sales tax rate and department;
 * an IsEliminated flag; three record codes; department, cost centre and GL code strings;
 * integration code strings; and a DCFrequency with an optional day index.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Record : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? CurrencyNodeId { get; }
        Int32? BankNodeId { get; }
        Int32? SalesTaxRateNodeId { get; }
        Int32? DepartmentNodeId { get; }

        Boolean IsEliminated { get; }

        String RecordCode01 { get; }
        String RecordCode02 { get; }
        String RecordCode03 { get; }
        String DepartmentTag { get; }
        String CostCenter { get; }
        String FullGLCode { get; }
        String PLDepnGLCode { get; }
        String PLInterestGLCode { get; }
        String AccumDepnGLCode { get; }
        /// <summary>
        /// The four Integration code members are plain strings, kept alongside the record's own GL
        /// code fields above.
        /// </summary>
        String IntegrationGlCodeId { get; }
        String IntegrationOtherGlCodes { get; }
        String IntegrationPLGlCodes { get; }
        String IntegrationIntGlCodes { get; }

        DCFrequency DCFrequencyId { get; }
        Int32? DayIndex { get; }

 
    }
}
