// A plain stand-in for the product's report procedures (stp_ProfitAndLoss, stp_BalanceSheet, ...),
// whose SQL and report definitions are not in this library. It is a partial part of PostgreSqlDb,
// compiled into the library, and computes every report member with one query shape over the stored
// values (the vBudgetResultWithData view): rows are the budget's results grouped by record (by
// section for the two summaries), and a cell is the sum of the values over a period range (a
// movement) or from index -1 to the range's end (a closing balance).
// Parameters it cannot honour, as nothing here says what they change: GetReportDataView's and
// GetEntryDataView's reportType (but BsCombinedVariance, which gives closing balances),
// ResetActualsDataView's ResetBoth and isPnl, GetForecastViewExportData's reportType, format and
// forecastType.
using Dalrilia.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Dalrilia.DataAccessLayer
{
    public partial class PostgreSqlDb
    {
        // Month splits a year in 12 and Quarter in 4; Year keeps it whole; Period and Day take one index.
        private static int RangeSize(Frequency frequency)
        {
            return frequency == Frequency.Quarter ? 3 : frequency == Frequency.Year ? 12 : 1;
        }

        // The cells of a year: one a range of the frequency, named by the frequency and its number.
        private static IEnumerable<Tuple<string, int, int>> YearCells(int yearIndex, Frequency frequency)
        {
            int size = RangeSize(frequency);
            return Enumerable.Range(0, 12 / size).Select(i => Tuple.Create(frequency.ToString() + (i + 1), yearIndex * 12 + i * size, yearIndex * 12 + i * size + size - 1));
        }

        // The one query shape: a row a value of rowColumn, a cell a sum over each (name, from, to)
        // range, where cellFilter (with {0} for the cell's own value) narrows a cell further.
        private DataView ReportQuery(string rowColumn, IEnumerable<Tuple<string, int, int>> cells, bool closing, string filter, List<object> args, string cellFilter = null, IList<object> cellValues = null)
        {
            string sums = string.Concat(cells.Select((cell, i) =>
            {
                string condition = "v.\"Index\" BETWEEN @p" + args.Count + " AND @p" + (args.Count + 1);
                args.Add(closing ? -1 : cell.Item2);
                args.Add(cell.Item3);
                if (cellFilter != null)
                {
                    condition += " AND " + string.Format(cellFilter, "@p" + args.Count);
                    args.Add(cellValues[i]);
                }
                return ", COALESCE(SUM(v.\"Value\") FILTER (WHERE " + condition + "), 0) AS " + Quote(cell.Item1);
            }));
            return View("SELECT v." + Quote(rowColumn) + " AS \"NodeId\", n.\"Name\"" + sums + " FROM \"vBudgetResultWithData\" v"
                + " LEFT JOIN \"Node\" n ON n.\"Id\" = v." + Quote(rowColumn) + " WHERE TRUE" + filter
                + " GROUP BY v." + Quote(rowColumn) + ", n.\"Name\", n.\"OrderIndex\" ORDER BY n.\"OrderIndex\", n.\"Name\"", args.ToArray());
        }

        private static string Where(List<object> args, string condition, object value)
        {
            args.Add(value);
            return " AND " + string.Format(condition, "@p" + (args.Count - 1));
        }

        private DataView SummaryDataView(int? budgetNodeId, int? bankNodeId, int yearIndex, Frequency frequency, bool closing)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, null, null, bankNodeId, null, budgetNodeId, null);
            return ReportQuery("SectionNodeId", YearCells(yearIndex, frequency), closing, filter, args);
        }

        public DataView GetPnlSummaryDataView(int? budgetNodeId, int? bankNodeId, int yearIndex, Frequency frequency)
        {
            return SummaryDataView(budgetNodeId, bankNodeId, yearIndex, frequency, false);
        }

        public DataView GetBalanceSheetSummaryDataView(int? budgetNodeId, int? bankNodeId, int yearIndex, Frequency frequency)
        {
            return SummaryDataView(budgetNodeId, bankNodeId, yearIndex, frequency, true);
        }

        public DataView GetSectionDataView(int? sectionNodeId, int? currencyNodeId, NodeType resultType, int yearIndex, params NodeType[] dataTypes)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, null, currencyNodeId, null, null, null, dataTypes)
                + Where(args, "v.\"SectionNodeId\" = {0}", sectionNodeId) + Where(args, "v.\"BudgetType\" = {0}", resultType);
            return ReportQuery("RecordNodeId", YearCells(yearIndex, Frequency.Month), false, filter, args);
        }

        public DataView GetReportDataView(NodeType reportType, Frequency frequency, int? index, int? bankNodeId, string code2, string code3, params int?[] budgetNodeId)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, null, null, bankNodeId, null, null, null);
            if (code2 != null)
                filter += Where(args, "v.\"RecordCode02\" = {0}", code2);
            if (code3 != null)
                filter += Where(args, "v.\"RecordCode03\" = {0}", code3);
            int size = RangeSize(frequency);
            int from = index.HasValue ? index.Value * size : int.MinValue;
            int to = index.HasValue ? from + size - 1 : int.MaxValue;
            List<int?> budgets = budgetNodeId.ToList();
            IEnumerable<Tuple<string, int, int>> cells = budgets.Select(budget => Tuple.Create("Budget" + budget, from, to));
            return ReportQuery("RecordNodeId", cells, reportType == NodeType.BsCombinedVariance, filter, args, "v.\"BudgetNodeId\" = {0}", budgets.Cast<object>().ToList());
        }

        public DataView GetEntryDataView(NodeType reportType, int periodIndex, int? budgetNodeId)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, null, null, null, null, budgetNodeId, null);
            return ReportQuery("ResultNodeId", new[] { Tuple.Create("Value", periodIndex, periodIndex) }, false, filter, args);
        }

        public void ResetActualsDataView(int periodIndex, int? budgetNodeId, bool ResetBoth, bool isPnl)
        {
            NonQuery("DELETE FROM \"ValueList\" v USING \"BudgetResult\" r WHERE v.\"NodeId\" = r.\"NodeId\" AND r.\"BudgetNodeId\" = @p0 AND v.\"Index\" = @p1", budgetNodeId, periodIndex);
        }

        private decimal ClosingBalance(int? budgetNodeId, int? currencyNodeId, int index)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, null, currencyNodeId, null, null, budgetNodeId, null);
            DataView balance = ReportQuery("BudgetNodeId", new[] { Tuple.Create("Value", index, index) }, true, filter, args);
            return balance.Count == 0 ? 0 : (decimal)balance[0]["Value"];
        }

        public decimal GetBalanceSheetDifference(int? budgetNodeId, int? currencyNodeId, int index)
        {
            return ClosingBalance(budgetNodeId, currencyNodeId, index);
        }

        public decimal GetActualsBalanceSheetDifference(int? budgetNodeId, int? currencyNodeId, int index)
        {
            int? actualsIndex = ToInt(Scalar("SELECT f.\"CurrentActualsIndex\" FROM \"Budget\" b JOIN \"Forecast\" f ON f.\"NodeId\" = b.\"ForecastNodeId\" WHERE b.\"NodeId\" = @p0 LIMIT 1", budgetNodeId));
            return ClosingBalance(budgetNodeId, currencyNodeId, actualsIndex.HasValue ? Math.Min(index, actualsIndex.Value) : index);
        }

        public DataView GetForecastViewExportData(NodeType reportType, int format, NodeType forecastType, params int[] prop)
        {
            List<object> args = new List<object>();
            string filter = Where(args, "v.\"BudgetNodeId\" = ANY({0})", prop);
            int last = ToInt(Scalar("SELECT MAX(v.\"Index\") FROM \"vBudgetResultWithData\" v WHERE TRUE" + filter, args.ToArray())) ?? -1;
            IEnumerable<Tuple<string, int, int>> cells = Enumerable.Range(-1, last + 2).Select(i => Tuple.Create("Index" + i, i, i));
            return ReportQuery("RecordNodeId", cells, false, filter, args);
        }
    }
}
