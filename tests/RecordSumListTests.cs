/*
 * Tests the DalriliaDb queries that follow a record's links to its currency, bank, sales tax,
 * pension scheme, section and forecast. Also covers the sums of budget result values under each
 * filter, and the forecast, record and data lists a user may see. Each test builds its rows with
 * the Node and Row helpers, so every expected value can be traced back to them.
 */
using System;
using System.Data;
using System.Linq;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;
using Xunit;

namespace Dalrilia.DataAccessLayer.Tests
{
    public class RecordSumListTests : DatabaseTest
    {
        /// <summary>
        /// Column orders for Record and BudgetResult rows; the values passed to Row follow them one
        /// for one.
        /// </summary>
        private const string RecordColumns = "NodeId,ForecastNodeId,SectionNodeId,CurrencyNodeId,BankNodeId,SalesTaxRateNodeId,RecordCode02,RecordCode03";
        private const string ResultColumns = "NodeId,RecordNodeId,SectionNodeId,BudgetNodeId,BudgetType,BudgetDataType,CurrencyNodeId,BudgetDataNodeId";

        private static object[] Names(DataView view, string column = "Name")
        {
            // Keeps row order, so assertions on the result check the order as well.
            return view.Cast<DataRowView>().Select(row => row[column]).ToArray();
        }

        [Fact]
        public void RecordLookupsFollowTheRecordsLinks()
        {
            int forecast = Node(NodeType.Report, "Forecast");
            int gbp = Node(NodeType.Plus, "GBP"), bank = Node(NodeType.Plus, "Bank"), tax = Node(NodeType.Plus, "VAT"), pension = Node(NodeType.Plus, "Pension");
            int first = Node(NodeType.Minus, "Sales", forecast), second = Node(NodeType.Minus, "Costs", forecast), elsewhere = Node(NodeType.Minus, "Other");
            Row(typeof(IDbTable_Record), RecordColumns, first, forecast, null, gbp, bank, tax, "North", "Retail");
            Row(typeof(IDbTable_Record), RecordColumns, second, forecast, null, gbp, null, null, "South", null);
            // This record is its own forecast, so it shares the bank but is left out of the
            // forecast's record codes.
            Row(typeof(IDbTable_Record), RecordColumns, elsewhere, elsewhere, null, null, bank, null, "West", null);
            // The pension scheme is reached through an Employee row pointing at the second record.
            Row(typeof(IDbTable_Employee), "NodeId,RecordNodeId,PensionSchemeNodeId", Node(NodeType.Open, "Ann", second), second, pension);
            int data = Node(NodeType.Close, "Data", first);
            Row(typeof(IDbTable_BudgetData), "NodeId,RecordNodeId,DerivationType", data, first, NodeType.Excel);
            int result = Node(NodeType.Close, "Result", first);
            Row(typeof(IDbTable_BudgetResult), ResultColumns, result, first, null, 1, NodeType.Report, NodeType.Plus, gbp, data);

            Assert.Equal(gbp, DalriliaDb.GetCurrencyNodeId(first));
            Assert.Equal(bank, DalriliaDb.GetBankAccountNodeId(first));
            Assert.Null(DalriliaDb.GetBankAccountNodeId(second));
            Assert.Equal(tax, DalriliaDb.GetSalesTaxRateNodeId(first));
            Assert.Equal(new[] { first, elsewhere }, DalriliaDb.GetBankAccountRecordIds(bank));
            Assert.Equal(new[] { first, second }, DalriliaDb.GetRecordNodeIdsByCurrency(new NodeRef { Id = gbp }));
            Assert.Equal(new[] { first }, DalriliaDb.GetRecordNodeIdsBySalesTax(new NodeRef { Id = tax }));
            Assert.Equal(new[] { second }, DalriliaDb.GetRecordNodeIdsByPensionScheme(new NodeRef { Id = pension }));
            // Only the forecast's own records count, and the second record's null third code is
            // left out.
            Assert.Equal(new[] { "North", "South" }, DalriliaDb.GetAllRecordCode02(forecast));
            Assert.Equal(new[] { "Retail" }, DalriliaDb.GetAllRecordCode03(forecast));

            // Plus finds the result with that data type, then its data row's Excel derivation; no
            // result has data type Minus, which yields the enum's default.
            Assert.Equal(NodeType.Excel, DalriliaDb.GetDerivationType(first, NodeType.Plus));
            Assert.Equal(default(NodeType), DalriliaDb.GetDerivationType(first, NodeType.Minus));
            // The second argument is matched against BudgetType, so Excel finds nothing. The
            // currency below is given by its node's name, and no node is named USD.
            Assert.Equal(result, DalriliaDb.GetResultNodeIdByBudgetDataType(first, NodeType.Report, NodeType.Plus));
            Assert.Null(DalriliaDb.GetResultNodeIdByBudgetDataType(first, NodeType.Excel, NodeType.Plus));
            Assert.Equal(result, DalriliaDb.GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(first, NodeType.Report, NodeType.Plus, "GBP"));
            Assert.Null(DalriliaDb.GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(first, NodeType.Report, NodeType.Plus, "USD"));
        }

        [Fact]
        public void SumsOfDataTypesApplyEachFilter()
        {
            int north = Node(NodeType.RhsSpecialRate, "North"), south = Node(NodeType.RhsSpecialRate, "South");
            int gbp = Node(NodeType.Plus, "GBP"), usd = Node(NodeType.Plus, "USD"), bank = Node(NodeType.Plus, "Bank");
            int sales = Node(NodeType.Minus, "Sales", north), costs = Node(NodeType.Minus, "Costs", south);
            Row(typeof(IDbTable_Record), RecordColumns, sales, null, north, gbp, bank, null, null, null);
            Row(typeof(IDbTable_Record), RecordColumns, costs, null, south, gbp, null, null, null, null);
            // The results: sales in the north section, budget 1, Plus, GBP; costs in the south,
            // budget 1, Minus, GBP; costs in the south, budget 2, Plus, USD.
            int[] results = Enumerable.Range(0, 3).Select(i => Node(NodeType.Close, "Result" + i)).ToArray();
            Row(typeof(IDbTable_BudgetResult), ResultColumns, results[0], sales, north, 1, NodeType.Report, NodeType.Plus, gbp, null);
            Row(typeof(IDbTable_BudgetResult), ResultColumns, results[1], costs, south, 1, NodeType.Report, NodeType.Minus, gbp, null);
            Row(typeof(IDbTable_BudgetResult), ResultColumns, results[2], costs, south, 2, NodeType.Report, NodeType.Plus, usd, null);
            // Run as one batch: 10, -4 and 6 at indexes 0 to 2 for the first result, 100 and 1 at
            // 0 and 1 for the second, and 1000 at 0 for the third.
            DalriliaDb.SetValues(DalriliaDb.GetValueListUpdateScript(results[0], 0, 10m) + DalriliaDb.GetValueListUpdateScript(results[0], 1, -4m)
                + DalriliaDb.GetValueListUpdateScript(results[0], 2, 6m) + DalriliaDb.GetValueListUpdateScript(results[1], 0, 100m)
                + DalriliaDb.GetValueListUpdateScript(results[1], 1, 1m) + DalriliaDb.GetValueListUpdateScript(results[2], 0, 1000m));

            // Index 0 over all results: 10 + 100 + 1000 = 1110.
            Assert.Equal(1110m, DalriliaDb.GetSumOfDataType(false, 0, null, null, null, null, null));
            Assert.Equal(10m, DalriliaDb.GetSumOfDataType(false, 0, new int?[] { north }, null, null, null, null));
            // The ids match a section or a record. North picks the first result by section, and
            // costs picks the other two by record, 100 + 1000; the null entry adds nothing.
            Assert.Equal(1100m, DalriliaDb.GetSumOfDataType(false, 0, new int?[] { costs, null }, null, null, null, null));
            // GBP keeps the first two results, 10 + 100; the bank belongs only to the sales
            // record, giving 10.
            Assert.Equal(110m, DalriliaDb.GetSumOfDataType(false, 0, null, gbp, null, null, null));
            Assert.Equal(10m, DalriliaDb.GetSumOfDataType(false, 0, null, null, bank, null, null));
            // Budget 2 leaves the USD result, and the optional NodeType keeps data type Minus,
            // giving 100; budget 3 has no rows and sums to 0.
            Assert.Equal(1000m, DalriliaDb.GetSumOfDataType(false, 0, null, null, null, null, 2));
            Assert.Equal(100m, DalriliaDb.GetSumOfDataType(false, 0, null, null, null, null, null, NodeType.Minus));
            Assert.Equal(0m, DalriliaDb.GetSumOfDataType(false, 0, null, null, null, null, 3));
            // The two indexes bound an inclusive range: 0 to 2 over all results gives 10 - 4 + 6 +
            // 100 + 1 + 1000 = 1113.
            Assert.Equal(1113m, DalriliaDb.GetBalanceSumOfDataType(false, 0, 2, null, null, null, null, null));
            // A value of 1 in the next argument keeps only positive values, so 0 to 1 gives 10 +
            // 100 + 1 + 1000 = 1111. A value of -1 keeps only negative ones, leaving -4, and a
            // start after the end sums to 0.
            Assert.Equal(1111m, DalriliaDb.GetBalanceSumOfDataType(false, 0, 1, null, null, null, 1, null));
            Assert.Equal(-4m, DalriliaDb.GetBalanceSumOfDataType(false, 0, 1, null, null, null, -1, null));
            Assert.Equal(0m, DalriliaDb.GetBalanceSumOfDataType(false, 1, 0, null, null, null, null, null));

            // One sum per index with values: 1110 at 0, -4 + 1 = -3 at 1, and 6 at 2.
            Assert.Equal(new object[] { 1110m, -3m, 6m }, DalriliaDb.GetAllPeriodSumOfDataType(null, null, null, null, null));
            // The string lists ids to leave out: without costs, only the first result's 10, -4 and
            // 6 remain, and 5 matches nothing.
            Assert.Equal(new object[] { 10m, -4m, 6m }, DalriliaDb.GetAllPeriodSumOfDataType(null, null, null, null, null, costs + ", 5"));
            Assert.Equal(new object[] { 1100m, 1m }, DalriliaDb.GetAllPeriodSumOfDataType(new int?[] { south }, null, null, null, null));

            // Stores 50 at index 1 for sales in GBP with data type Plus as a consolidated value.
            DalriliaDb.SetConsolidatedResult(sales, gbp, 1, NodeType.Plus, 1, 50m);
            Assert.Equal(50m, DalriliaDb.GetSumOfDataType(true, 1, new int?[] { sales }, gbp, null, null, 1, NodeType.Plus));
            // Consolidated sums read only consolidated values: USD has none, and index 0 is 0 even
            // though the ordinary values there sum to 1110.
            Assert.Equal(0m, DalriliaDb.GetSumOfDataType(true, 1, null, usd, null, null, null));
            Assert.Equal(new object[] { 0m, 50m }, DalriliaDb.GetAllConsolidationPeriodSumOfDataType(null, null, null, null, null));
        }

        [Fact]
        public void ListsShowOnlyTheUsersAndTheForecastsOwnRows()
        {
            Guid ann = Guid.NewGuid(), bob = Guid.NewGuid(), team = Guid.NewGuid();
            int annNode = Node(NodeType.Open, "Ann"), bobNode = Node(NodeType.Open, "Bob"), teamNode = Node(NodeType.Open, "Team");
            Row(typeof(IDbTable_User), "NodeId,Guid", annNode, ann);
            Row(typeof(IDbTable_User), "NodeId,Guid", bobNode, bob);
            Row(typeof(IDbTable_UserGroup), "NodeId,Guid", teamNode, team);
            // Only the first user belongs to the group, and the third forecast is shared with that
            // group.
            Row(typeof(IDbTable_UserMembership), "UserNodeId,UserGroupNodeId", annNode, teamNode);
            int[] forecasts = new[] { "Annual", "Bobs", "Shared" }.Select(name => Node(NodeType.Report, name)).ToArray();
            Row(typeof(IDbTable_Forecast), "NodeId,Owner", forecasts[0], ann);
            Row(typeof(IDbTable_Forecast), "NodeId,Owner", forecasts[1], bob);
            Row(typeof(IDbTable_Forecast), "NodeId,Owner,UserGroup", forecasts[2], bob, team);

            // A user sees the forecasts they own plus those shared with their group. The export
            // list leaves out the shared one, and passing no user lists all three.
            Assert.Equal(new object[] { "Annual", "Shared" }, Names(DalriliaDb.GetForecastList(annNode)));
            Assert.Equal(new object[] { "Bobs", "Shared" }, Names(DalriliaDb.GetForecastList(bobNode)));
            Assert.Equal(new object[] { "Annual" }, Names(DalriliaDb.GetExportForecastList(annNode)));
            Assert.Equal(3, DalriliaDb.GetForecastList(null).Count);

            int sales = Node(NodeType.Minus, "Sales", forecasts[0]), rent = Node(NodeType.Minus, "Rent", forecasts[1]);
            Row(typeof(IDbTable_Record), RecordColumns, sales, forecasts[0], null, null, null, null, "North", null);
            Row(typeof(IDbTable_Record), RecordColumns, rent, forecasts[1], null, null, null, null, "South", null);
            // The second forecast's record and data must not show in the first forecast's lists;
            // only the first data row sets DerivationType, which comes back as an int.
            Row(typeof(IDbTable_BudgetData), "NodeId,ForecastNodeId,RecordNodeId,DerivationType", Node(NodeType.Close, "Data", sales), forecasts[0], sales, NodeType.Excel);
            Row(typeof(IDbTable_BudgetData), "NodeId,ForecastNodeId,RecordNodeId", Node(NodeType.Close, "Data", rent), forecasts[1], rent);

            Assert.Equal(new object[] { "Sales" }, Names(DalriliaDb.GetRecordList(forecasts[0])));
            Assert.Equal(new object[] { "North" }, Names(DalriliaDb.GetRecordDetailList(forecasts[0]), "RecordCode02"));
            DataView data = DalriliaDb.GetDataList(forecasts[0]);
            Assert.Equal(new object[] { "Sales" }, Names(data, "RecordName"));
            Assert.Equal((int)NodeType.Excel, data[0]["DerivationType"]);
        }
    }
}
