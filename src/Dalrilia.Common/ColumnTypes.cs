/*
 * Declares enums that are only column types, all with no members. Any integer stored in such a
 * column reads back as a bare enum value.
 */
namespace Dalrilia.Common
{
    // Enums that the IDbTable_ interfaces use only as column types; they are stored as integers.
    public enum AssetSoldType
    {
    }

    public enum ConsolidationType
    {
    }

    public enum CourtesyMessageSource
    {
    }

    /// <summary>
    /// Record.DCFrequencyId has this type, so ColumnType gives its column integer NOT NULL DEFAULT
    /// 0.
    /// </summary>
    public enum DCFrequency
    {
    }

    public enum ForecastStatus
    {
    }

    public enum HorizontalPlacement
    {
    }

    public enum IncludeType
    {
    }

    public enum InputDataBase
    {
    }

    public enum InputDataUnit
    {
    }

    public enum InterestMethod
    {
    }

    public enum InterestType
    {
    }

    public enum InvoicesAllocationMethod
    {
    }

    public enum PaymentTiming
    {
    }

    public enum SalesTaxScheme
    {
    }

    public enum SelectionDirection
    {
    }

    public enum ShowLoanBalances
    {
    }

    public enum StockOnHandCostPerUnitMonthTiming
    {
    }

    public enum UserType
    {
    }

    public enum WeekendPaymentDay
    {
    }
}
