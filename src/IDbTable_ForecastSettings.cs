/*
 * Read-only forecast-wide options: region and language links, calculation switches, page message
 * and date placement, names used for record and GL code fields, default methods for depreciation,
 * payments, receipts and stock, and decimal-place counts. No member has a setter, so changing a
 * setting goes through the implementing type rather than this interface.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ForecastSettings : IDbForecastNodeId
	{
		Int32? RegionNodeId { get; }
        Int32? LanguageNodeId { get; }

        ShowLoanBalances ShowLoanBalances { get; }
        InvoicesAllocationMethod DebtorInvoicesAllocationMethod { get; }
        InvoicesAllocationMethod CreditorInvoicesAllocationMethod { get; }
        Boolean CalculateTaxAndDividendsOnNegativeProfits { get; }
        Boolean AllowNegativeStockBalances { get; }
        Boolean UseBackwardsDaysOnHand { get; }
        Boolean HolidayInterestPaymentsForCompoundInterest { get; }
        Boolean DisableForecastRecordCalculation { get; }
        Boolean DisableActualsProfileCalculation { get; }
        Boolean ExcludeExtraOrdinaryTaxCalculation { get; }
        Boolean IsFactoringDebtorsBalance { get; }
        InterestMethod ForecastInterestMethod { get; }
        CourtesyMessageSource CourtesyMessageSource { get; }
        Boolean ShowDate { get; }
        HorizontalPlacement MessageHorizontalPlacement { get; }        
        String Message { get; }        
        HorizontalPlacement PageNumberHorizontalPlacement { get; }        
        /// <summary>
        /// These names share stems with fields on IDbTable_Record: RecordCode01 to RecordCode03,
        /// DepartmentTag, FullGLCode, PLDepnGLCode, PLInterestGLCode and AccumDepnGLCode.
        /// </summary>
        String RecordCode01Name { get; }
        String RecordCode02Name { get; }
        String RecordCode03Name { get; }
        String DepartmentCodeName { get; }
        String FullGLCodeName { get; }
        String PLDepnGLCodeName { get; }
        String PLInterestGLCodeName { get; }
        String IncomeTaxProvRecordName { get; }
        String AccumDepnGLName { get; }
        /// <summary>
        /// Both destination ids here and ProvisionsDestinationNodeId below are Int32?, so an
        /// implementer can leave either destination unset as null.
        /// </summary>
        Int32? DefaultDepreciationDestinationNodeId { get; }
        Decimal DefaultDepreciationPercent { get; }
        NodeType DefaultDepreciationMethod { get; }
        NodeType DefaultAddToStockMethod { get; }
        Int32? ProvisionsDestinationNodeId { get; }
        /// <summary>
        /// The five decimal-place counts are plain Int32, so the type itself sets no range on them.
        /// </summary>
        Int32 DecimalPlaces { get; }
        Int32 PriceAndUnitDecimalPlaces { get; }
        Int32 MemoDecimalPlaces { get; }
        Int32 CurrencyDecimalPlaces { get; }
        Int32 PercentDecimalPlaces { get; }
        NodeType DefaultPaymentsMethod { get; }
        NodeType DefaultReceiptsMethod { get; }
        NodeType DefaultHotLinkType { get; }
        String ShortDateFormat { get; }
        String LongDateFormat { get; }
        /// <summary>
        /// These two bucket counts are nullable, unlike DeferredPaymentMonths and the decimal-place
        /// counts in this interface.
        /// </summary>
        Int32? PaymentProfileBuckets { get; }
        Int32? PaymentProfileEarlyBuckets { get; }
        NodeType PAYEPaymentMethod { get; }
        Boolean PasswordProtectNewFiles { get; }
        Boolean HideZeroRows { get; }
        String OneTouchPrintTemplate { get; }
        /// <summary>
        /// The same two names appear on IDbTable_Region, which also carries
        /// DefaultDepreciationMethod and DefaultDepreciationPercent under the same names as here.
        /// </summary>
        Decimal DefaultPersonalAllowanceLimit { get; }        
        Decimal DefaultAllowanceDeminishingRate { get; }
        Boolean ExportDescriptionWithPnl { get; }
        Int32 DeferredPaymentMonths { get; }
        StockOnHandCostPerUnitMonthTiming StockOnHandCostPerUnitMonthTiming { get; }
        Boolean IncludeAllowanceInTaxCalculations { get; }
        WeekendPaymentDay WeekendPaymentDay { get; }        
        Boolean AllocateGainsLossesToDepreciationDest { get; }
        Boolean SeparateCashReceiptsBySections { get; }
    }
}
