/*
 * Read-only loan terms: new-loan flag, drawdown period, interest type, payment frequency and
 * timing, term, balance, rate and regular payment. Deposit, bullet and balloon payments and a
 * holiday period each come as a Has flag next to their value.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// Describes a intereset bearing forecast record of name LN0 (fixed record?)
    /// </summary>
    public interface IDbTable_LoanDetails : IDbForecastNodeId
    {
        Boolean IsNewLoan { get; }
        Int32 LoanDrawdownPeriodIndex { get; }
        
        InterestType InterestType { get; } 
  
        Frequency PaymentFrequency { get; }
        PaymentTiming PaymentTiming { get; }
        Int32 Term { get; }

        Decimal LoanBalance { get; }
        Decimal InterestRate { get; }
        Decimal Payment { get; }
        /// <summary>
        /// Each amount is a plain Decimal, so it still holds a number when its Has flag is false,
        /// and readers must check the flag.
        /// </summary>
        Boolean HasDepositPayment { get; }
        Decimal DepositPayment { get; }
        Boolean HasBulletPayment { get; }
        Decimal BulletPayment { get; }
        Boolean HasBalloonPayment { get; }
        Decimal BalloonPayment { get; }
        Boolean HasHolidayPeriod { get; }
        Int32 MonthsHoliday { get; }
        /// <summary>
        /// MonthsBulletDelay is the only nullable count here; Term and MonthsHoliday are plain
        /// Int32.
        /// </summary>
        Int32? MonthsBulletDelay { get; }
    }
}
