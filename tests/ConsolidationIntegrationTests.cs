/*
 * Integration tests that build small forecast trees with the DatabaseTest helpers and check
 * DalriliaDb's consolidation, export and integration queries against them. Forecast gives each
 * forecast one section, one record and one result with a value at index 0. Feed links forecasts
 * with ForecastConversion rows, so every expected number can be traced by hand. The first test's
 * steps depend on their order: values are recomputed with the flag set, read back as stored
 * without it, and the stored result is then overwritten directly. The other two tests cover the
 * tree export, the token and segment tables, GL mappings and the reporting views.
 */
using System;
using System.Data;
using System.Linq;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;
using Xunit;

namespace Dalrilia.DataAccessLayer.Tests
{
    public class ConsolidationIntegrationTests : DatabaseTest
    {
        /// <summary>
        /// Returns one column's values in the view's row order, so assertions built on it also
        /// check how the query sorts.
        /// </summary>
        private static object[] Column(DataView view, string column)
        {
            return view.Cast<DataRowView>().Select(row => row[column]).ToArray();
        }

        // A forecast with a section "Sales", a record of that name and GL code, and its result's value at index 0.
        private static int Forecast(string name, string record, string glCode, decimal value)
        {
            int forecast = Node(NodeType.Report, name);
            int section = Node(NodeType.RhsSpecialRate, "Sales", forecast);
            int recordId = Node(NodeType.Minus, record, section);
            // A null GL code also leaves IntegrationGlCodeId null, which is why Gadgets drops out
            // of GetAllRecordWithExternalCodes in the third test.
            Row(typeof(IDbTable_Record), "NodeId,ForecastNodeId,SectionNodeId,FullGLCode,IntegrationGlCodeId", recordId, forecast, section, glCode, glCode == null ? null : "X" + glCode);
            int result = Node(NodeType.Close, "Result", recordId);
            // The result's BudgetNodeId is the forecast itself and its data type is Plus, the type
            // the first test reads consolidated results back with.
            Row(typeof(IDbTable_BudgetResult), "NodeId,ForecastNodeId,SectionNodeId,RecordNodeId,BudgetNodeId,BudgetDataType", result, forecast, section, recordId, forecast, NodeType.Plus);
            DalriliaDb.SetValue(result, 0, value);
            return forecast;
        }

        /// <summary>
        /// As the worked values below show, negate flips the sign of the source's values and
        /// multiplier scales them on their way into target.
        /// </summary>
        private static void Feed(int source, int target, bool negate, int multiplier)
        {
            Row(typeof(IDbTable_ForecastConversion), "SourceNodeId,TargetNodeId,NegateData,Multiplier", source, target, negate, multiplier);
        }

        [Fact]
        public void ConsolidationIsWorkedOutFromItsSourcesAndStored()
        {
            // Feeds below: doubled into group times 2, negated into group with its sign flipped,
            // and below into doubled, so below reaches group two levels down.
            int group = Node(NodeType.Report, "Group");
            int doubled = Forecast("Doubled", "Widgets", "4000", 10m);
            int negated = Forecast("Negated", "Widgets", "4000", 3m);
            int below = Forecast("Below", "Gadgets", "4100", 5m);
            Feed(doubled, group, false, 2);
            Feed(negated, group, true, 1);
            Feed(below, doubled, false, 1);

            DataView tree = DalriliaDb.GetConsolidationTree(group, 0);
            // The tree is listed depth first: below, fed into doubled, follows its parent at Level
            // 2 and comes before negated.
            Assert.Equal(new object[] { doubled, below, negated }, Column(tree, "ForecastNodeId"));
            Assert.Equal(new object[] { 1, 2, 1 }, Column(tree, "Level"));
            Assert.Equal(new object[] { doubled, negated, below }.OrderBy(id => id), Column(DalriliaDb.GetAllDecendantForecastNodeIds(group), "ForecastNodeId"));
            Assert.Equal(new object[] { "Gadgets", "Widgets" }, Column(DalriliaDb.GetForecastTreeByName(group), "Name"));
            // RecordCount counts records by name across the tree, since two forecasts have a
            // Widgets record and one has Gadgets. GL codes come back distinct, so 4000 appears
            // once.
            Assert.Equal(new object[] { 1L, 2L }, Column(DalriliaDb.GetForecastTreeByName(group), "RecordCount"));
            Assert.Equal(new object[] { "4000", "4100" }, Column(DalriliaDb.GetForecastTreeByGLCode(group), "FullGLCode"));

            // Worked values: doubled gives 10 × 2 = 20 and negated gives −3. below gives 5 × 1
            // into doubled, then × 2 into group, which is 10.
            DataView values = DalriliaDb.GetConsolidatedValues(group, true, 0);
            Assert.Equal(new[] { -3m, 10m, 20m }, Column(values, "Value").Cast<decimal>().OrderBy(v => v));
            Assert.All(Column(values, "NodePathByName"), path => Assert.StartsWith("Sales\\", (string)path));

            int widgets = (int)DalriliaDb.GetNodeIdsByName(doubled, "Sales\\Widgets")[0];
            int result = (int)DalriliaDb.GetNodeIdsByName(doubled, "Sales\\Widgets\\Result")[0];
            DalriliaDb.SetValue(result, 0, 11m);
            // After doubled's result changes to 11, reading without recomputing still gives the
            // stored 20, while recomputing gives 11 × 2 = 22.
            Assert.Contains(20m, Column(DalriliaDb.GetConsolidatedValues(group, false, 0), "Value"));
            Assert.Contains(22m, Column(DalriliaDb.GetConsolidatedValues(group, true, 0), "Value"));

            // The records have no currency, so a caller passes null, which the worked-out rows store as 0.
            Assert.Equal(22m, DalriliaDb.GetConsolidatedResult(widgets, null, doubled, NodeType.Plus, 0));
            // Index and currency both key a stored consolidated result: the three writes are read
            // back separately, and a data type never written (Minus) reads as 0.
            DalriliaDb.SetConsolidatedResult(widgets, null, doubled, NodeType.Plus, 0, 30m);
            DalriliaDb.SetConsolidatedResult(widgets, null, doubled, NodeType.Plus, 1, 31m);
            int pounds = Node(NodeType.Report, "GBP");
            DalriliaDb.SetConsolidatedResult(widgets, pounds, doubled, NodeType.Plus, 1, 32m);
            Assert.Equal(30m, DalriliaDb.GetConsolidatedResult(widgets, null, doubled, NodeType.Plus, 0));
            Assert.Equal(31m, DalriliaDb.GetConsolidatedResult(widgets, null, doubled, NodeType.Plus, 1));
            Assert.Equal(32m, DalriliaDb.GetConsolidatedResult(widgets, pounds, doubled, NodeType.Plus, 1));
            Assert.Equal(0m, DalriliaDb.GetConsolidatedResult(widgets, null, doubled, NodeType.Minus, 0));
        }

        [Fact]
        public void ExportForecastListsTheTreeWithOrWithoutValues()
        {
            int forecast = Forecast("Annual", "Widgets", null, 10m);
            Forecast("Other", "Gadgets", null, 5m);
            // Only the given forecast's nodes are exported, parent before child, and Other's
            // Gadgets branch does not appear.
            Assert.Equal(new object[] { "Annual", "Sales", "Widgets", "Result" }, Column(DalriliaDb.ExportForecast(forecast, true), "Name"));
            DataView withValues = DalriliaDb.ExportForecast(forecast);
            // Only the result carries a value; the forecast, section and record rows hold DBNull.
            Assert.Equal(new object[] { DBNull.Value, DBNull.Value, DBNull.Value, 10m }, Column(withValues, "Value"));
        }

        [Fact]
        public void IntegrationTablesMappingsAndViewsWork()
        {
            int forecast = Forecast("Annual", "Widgets", "4000", 10m);
            Forecast("Other", "Gadgets", null, 5m);

            // The token table is absent until created, so the test starts from a database without
            // it.
            Assert.False(DalriliaDb.TokenTableExists());
            DalriliaDb.CreateXeroTokenTable();
            Assert.True(DalriliaDb.TokenTableExists());
            Assert.True(DalriliaDb.XeroDBDetailsExecution("INSERT INTO \"XeroToken\" (\"UserID\", \"TenantId\", \"ForecastNodeID\", \"Token\") VALUES (@UserID, @TenantId, @ForecastNodeID, 'secret')", "ann", "t1", forecast));
            // This returns false because no row exists for that user, unlike the true returned by
            // the insert that added one.
            Assert.False(DalriliaDb.XeroDBDetailsExecution("DELETE FROM \"XeroToken\" WHERE \"UserID\" = @UserID", "bob", null, forecast));
            DataRow token = DalriliaDb.GetXeroDetails("SELECT * FROM \"XeroToken\"").Rows.Cast<DataRow>().Single();
            // The row holds exactly the four inserted columns, in insert order.
            Assert.Equal(new object[] { "ann", "t1", forecast, "secret" }, token.ItemArray);

            string[] segment = { "ForecastNodeId", "SegmentID", "SegmentName" };
            DalriliaDb.Insert("IntegrationSegments", segment, forecast, 1, "Region");
            DalriliaDb.Insert("IntegrationSegments", segment, forecast, 2, "Product");
            DalriliaDb.Insert("IntegrationSegments", segment, forecast + 1, 2, "Product");
            DalriliaDb.Insert("IntegrationSubAccounts", new[] { "ForecastNodeId", "SubAccountID" }, forecast, "000-01");
            Assert.Equal(2, DalriliaDb.LoadSegments(forecast, null).Rows.Count);
            Assert.Equal("Product", DalriliaDb.LoadSegments(forecast, 2).Rows[0]["SegmentName"]);
            Assert.Equal("000-01", DalriliaDb.LoadSubAccounts(forecast).Rows[0]["SubAccountID"]);
            Assert.Equal(0, DalriliaDb.GetSelectedSegment(forecast));
            DalriliaDb.UpdateSegmentSelection(forecast, "2", true);
            Assert.Equal(1, DalriliaDb.GetSelectedSegment(forecast));
            // Selecting SegmentID 2 for forecast leaves the segment with the same ID under
            // forecast + 1 unselected, so selection is kept per forecast.
            Assert.Equal(0, DalriliaDb.GetSelectedSegment(forecast + 1));

            int first = DalriliaDb.Insert(typeof(IDbTable_IntegrationMapping), new[] { "ForecastNodeId" }, forecast).Value;
            int second = DalriliaDb.Insert(typeof(IDbTable_IntegrationMapping), new[] { "ForecastNodeId" }, forecast).Value;
            int other = DalriliaDb.Insert(typeof(IDbTable_IntegrationMapping), new[] { "ForecastNodeId" }, forecast + 1).Value;
            // GL rows: first maps 4000 twice and 5000 once, second maps 4000 once, and other
            // (another forecast) maps 4000 twice. The forecast's set therefore has 2 mappings and
            // 4 GL rows.
            foreach (Tuple<int, string> gl in new[] { Tuple.Create(first, "4000"), Tuple.Create(first, "4000"), Tuple.Create(first, "5000"), Tuple.Create(second, "4000"), Tuple.Create(other, "4000"), Tuple.Create(other, "4000") })
                Row(typeof(IDbTable_GLAccountSectionMapping), "IntegrationMappingId,GLAccountCode", gl.Item1, gl.Item2);
            Assert.Equal(new object[] { forecast }, DalriliaDb.GetEntityProperty(second, "IntegrationMapping", "ForecastNodeId"));
            DataSet mapping = DalriliaDb.GetIntegrationMapping(forecast);
            Assert.Equal(new[] { 2, 4 }, mapping.Tables.Cast<DataTable>().Select(table => table.Rows.Count));
            // Only the repeated 4000 under first is removed, leaving 3. second's 4000 stays
            // because it sits under another mapping, and other's two rows stay because they belong
            // to another forecast.
            DalriliaDb.ExecuteDuplicateDelete(forecast);
            Assert.Equal(3, DalriliaDb.GetIntegrationMapping(forecast).Tables["GLAccountSectionMapping"].Rows.Count);
            Assert.Equal(2, DalriliaDb.GetDataView("SELECT * FROM \"GLAccountSectionMapping\" WHERE \"IntegrationMappingId\" = " + other).Count);

            DalriliaDb.AddThirdPartyViews();
            // Once added, the view shows the Annual forecast's single result as one row with its
            // section, record, GL code and value; after removal, querying the view throws.
            DataRowView reported = DalriliaDb.GetDataView("SELECT * FROM \"vAllReportIntegrationView\" WHERE \"Forecast\" = 'Annual'").Cast<DataRowView>().Single();
            Assert.Equal(new object[] { "Sales", "Widgets", "4000", 10m }, new[] { reported["Section"], reported["Record"], reported["GLCode"], reported["Value"] });
            DalriliaDb.RemoveThirdPartyViews();
            Assert.ThrowsAny<Exception>(() => DalriliaDb.GetDataView("SELECT * FROM \"vAllReportIntegrationView\""));

            // Only Widgets was given a GL code here, so it is the only record listed.
            Assert.Equal(new object[] { "Widgets" }, Column(DalriliaDb.GetAllRecordWithExternalCodes(), "Name"));
            DataView pronto = DalriliaDb.GetAllRecordsForPronto();
            Assert.Equal(new object[] { "Gadgets", "Widgets" }, Column(pronto, "Name"));
            // Both records are listed by name: Year1 carries their index-0 values, and Year7,
            // which has no values, reads 0 rather than DBNull.
            Assert.Equal(new object[] { 5m, 10m }, Column(pronto, "Year1"));
            Assert.Equal(new object[] { 0m, 0m }, Column(pronto, "Year7"));
        }
    }
}
