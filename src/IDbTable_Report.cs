using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// Stored report-selection row.
    /// </summary>
    public interface IDbTable_Report : IDbForecastNodeId
    {
        Boolean IsChecked { get; set; } // Hold IS_SELECTED Information: 1 if checked 
                                        // and '0' not checked

        NodeType ReportType { get; }  // Hold node type: REPORT file type:
                                      // CASHFLOW, SUMMARY, ENTRY, ACTUALS
        NodeType BudgetType { get; } // Hold BUDGET_TYPE value from rep set
                                     // file type: ACTUAL,BUDGET_1,...,BUDGET_4
        Int32? BankNodeId { get; } //Only in Cashflow

        /// <summary>
        /// The budget and variance budget links apply only to reports, not to cashflow.
        /// </summary>
        Int32? BudgetNodeId { get; } //Only in Reports
        Int32? VarianceBudgetNodeId { get; }  //Only in Reports

        // Hold CALC Information: 'M' for Month,
        // 'Q' for Quarter 
        // 'Y' for Year
        // 'P' for Period
        // 'D' for Day
        Frequency Frequency { get; }

        // Hold INDEX Information: YEAR/QUARTER/MONTH depending on CALC

        Int32? Index { get; }
        //CODE2/CODE3 values are stored in a sep table .. slabel and lslabel like in period table 
    }
}
