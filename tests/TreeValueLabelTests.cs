/*
 * Tests the node tree, value list and label functions of DalriliaDb. The tree tests cover loading
 * and deleting a tree in order, finding nodes by name path or type, references and the consistency
 * check. The value tests cover storing, caching, summing and copying values by node and index, and
 * culture-independent update scripts. The label tests cover English and localized labels with
 * their fallbacks.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;
using Xunit;

namespace Dalrilia.DataAccessLayer.Tests
{
    public class TreeValueLabelTests : DatabaseTest
    {
        private static int[] Ids(DataTable nodes)
        {
            return nodes.Rows.Cast<DataRow>().Select(row => (int)row["Id"]).ToArray();
        }

        [Fact]
        public void NodeTreeLoadsInOrderFindsByPathAndDeletesASubtree()
        {
            int forecast = Node(NodeType.Report, "Forecast");
            // Costs is inserted before sales but ordered after it, so the loads show ordering by
            // OrderIndex, not by insertion.
            int costs = Node(NodeType.RhsSpecialRate, "Costs", forecast, 2);
            int sales = Node(NodeType.RhsSpecialRate, "Sales", forecast, 1);
            int folder = Node(NodeType.Excel, "Retail", sales, 2);
            int widgets = Node(NodeType.Plus, "Widgets", sales, 1);
            int shop = Node(NodeType.Plus, "Shop", folder, 1);
            int rent = Node(NodeType.Plus, "Rent", costs, 1);
            Row(typeof(IDbTable_Record), "NodeId,ForecastNodeId,SectionNodeId", widgets, forecast, sales);
            Row(typeof(IDbTable_Record), "NodeId,ForecastNodeId,SectionNodeId", rent, forecast, costs);
            DalriliaDb.SetValue(shop, 0, 5m);
            DalriliaDb.SetValue(rent, 0, 7m);

            Assert.Equal(new[] { sales, costs }, Ids(DalriliaDb.LoadChildren(forecast)));
            Assert.Equal(new[] { forecast }, Ids(DalriliaDb.LoadChildren(null)));
            // Depth first: each node, then its children by OrderIndex with their subtrees, so shop
            // follows its folder before costs starts.
            Assert.Equal(new[] { forecast, sales, widgets, folder, shop, costs, rent }, Ids(DalriliaDb.LoadTree(forecast)));
            // A backslash-separated path of names starting at a child of the given node; a path
            // that skips Sales finds nothing.
            Assert.Equal(new object[] { shop }, DalriliaDb.GetNodeIdsByName(forecast, "Sales\\Retail\\Shop"));
            Assert.Empty(DalriliaDb.GetNodeIdsByName(forecast, "Retail\\Shop"));
            // Among the children of sales, only the folder has one of the listed types.
            Assert.Equal(new object[] { folder }, DalriliaDb.GetChildrenNodeIdsOfType(sales, NodeType.Excel, NodeType.Minus));

            Row(typeof(IDbTable_ReferenceNode), "NodeId,SourceNodeId,TargetNodeId", rent, rent, widgets);
            Assert.True(DalriliaDb.IsReferenced(new NodeRef { Id = widgets }));
            // Rent points from itself to widgets, and only the target counts as referenced.
            Assert.False(DalriliaDb.IsReferenced(new NodeRef { Id = rent }));
            Assert.Equal(new[] { rent }, DalriliaDb.GetReferenceNodeIds(new NodeRef { Id = widgets }));
            Assert.Equal("", DalriliaDb.CheckError());

            Assert.True(DalriliaDb.DeleteTree(sales));
            Assert.False(DalriliaDb.DeleteTree(sales));
            Assert.Equal(new[] { forecast, costs, rent }, Ids(DalriliaDb.LoadTree(forecast)));
            // The deleted subtree's Record and ValueList rows go with it; the other branch keeps
            // its rows and values.
            Assert.False(DalriliaDb.Exists("Record", "NodeId", widgets));
            Assert.True(DalriliaDb.Exists("Record", "NodeId", rent));
            Assert.False(DalriliaDb.Exists("ValueList", "NodeId", shop));
            Assert.Equal(7m, DalriliaDb.GetSingleValue(rent, 0));

            DalriliaDb.ExecuteNonQuery("UPDATE \"Node\" SET \"ParentNodeId\" = " + sales + " WHERE \"Id\" = " + rent);
            // Rent now has a deleted parent, and the check reports it by id and name.
            Assert.Contains("Node " + rent + " (Rent)", DalriliaDb.CheckError());
        }

        [Fact]
        public void ValuesAreStoredCachedAndReadBackInBlocks()
        {
            int node = Node(NodeType.Plus, "Sales");
            int other = Node(NodeType.Plus, "Costs");
            DalriliaDb.SetValue(node, -1, 100m);
            DalriliaDb.SetValue(node, 0, 10m);
            DalriliaDb.SetValue(node, 5, 20m);
            DalriliaDb.SetValue(node, 5, 25m);
            DalriliaDb.SetSingleValue(node, 14, 30m);
            DalriliaDb.SetValue(other, 0, 1m);

            DalriliaDb.ClearCache();
            Assert.Equal(25m, DalriliaDb.GetValue(node, 5));
            // An index below 12 loads -1 to 11, a later one its whole year.
            Assert.Equal(13, DalriliaDb.ValueCache.Keys.Count(key => key.Item1 == node));
            Assert.Equal(100m, DalriliaDb.ValueCache[Tuple.Create<int?, int>(node, -1)]);
            Assert.Equal(30m, DalriliaDb.GetValue(node, 14));
            // Indexes with nothing stored are cached as 0; the block for index 14 spans 12 to 23.
            Assert.Equal(0m, DalriliaDb.ValueCache[Tuple.Create<int?, int>(node, 23)]);
            // For index 40, with nothing stored, and for a null node, the third argument is
            // returned.
            Assert.Equal(4m, DalriliaDb.GetValue(node, 40, 4m));
            Assert.Equal(4m, DalriliaDb.GetValue(null, 0, 4m));
            Assert.Equal(30m, DalriliaDb.GetSingleValue(node, 14));
            Assert.Equal(100m, DalriliaDb.GetSingleValue(node, -1));

            // Balances sum from index -1 through the given index: 100 + 10 + 25 = 135, and adding
            // 30 at index 14 gives 165.
            Assert.Equal(135m, DalriliaDb.GetBalance(node, 5));
            Assert.Equal(165m, DalriliaDb.GetBalance(node, 14));
            // Totals include both ends, 25 + 30 = 55. The listing gives stored index and value
            // pairs from 1 to 20, so -1 and 0 are left out.
            Assert.Equal(55m, DalriliaDb.GetTotal(node, 5, 14));
            Assert.Equal(new[] { Tuple.Create(5, 25m), Tuple.Create(14, 30m) }, DalriliaDb.GetAllValueListValues(node, 1, 20));

            // Caches another node so the clears can be seen to leave it alone.
            DalriliaDb.GetValue(other, 0);
            DalriliaDb.ClearValueCache(node, 0, 5);
            // Clearing 0 to 5 inclusive from the 13 cached indexes below 12 leaves 7: -1 and 6 to
            // 11.
            Assert.Equal(7, DalriliaDb.ValueCache.Keys.Count(key => key.Item1 == node && key.Item2 < 12));
            DalriliaDb.ClearValueCache(node);
            Assert.DoesNotContain(DalriliaDb.ValueCache.Keys, key => key.Item1 == node);
            Assert.Contains(DalriliaDb.ValueCache.Keys, key => key.Item1 == other);
            DalriliaDb.ClearCache();
            Assert.Empty(DalriliaDb.ValueCache);
        }

        [Fact]
        public void UpdateScriptsAreWrittenInTheInvariantCultureAndRunTogether()
        {
            int node = Node(NodeType.Plus, "Sales");
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            string script;
            try
            {
                // German formatting uses a decimal comma, yet the script holds 12.5, so it is
                // written invariantly.
                script = DalriliaDb.GetValueListUpdateScript(node, 3, 12.5m) + DalriliaDb.GetValueListUpdateScript(node, 4, -1000.25m);
            }
            finally
            {
                // Restored so the changed culture cannot reach later tests.
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Contains("12.5", script);
            DalriliaDb.SetValues(script);
            // A second script for index 3 replaces 12.5 rather than adding a value; index 4 keeps
            // its own.
            DalriliaDb.SetValues(DalriliaDb.GetValueListUpdateScript(node, 3, 2m));
            Assert.Equal(new[] { Tuple.Create(3, 2m), Tuple.Create(4, -1000.25m) }, DalriliaDb.GetAllValueListValues(node, 0, 11));
        }

        [Fact]
        public void CopyValuesPassesEachResultsValuesToTheMatchingResultOfTheOtherBudget()
        {
            int record = Node(NodeType.Plus, "Sales");
            int[] results = Enumerable.Range(0, 4).Select(i => Node(NodeType.Minus, "Result" + i, record)).ToArray();
            string columns = "NodeId,RecordNodeId,BudgetNodeId,BudgetDataType,CurrencyNodeId";
            // One record's four results: budget 1 with Plus, and in budget 2 one that matches it,
            // one with another data type and one with another currency.
            Row(typeof(IDbTable_BudgetResult), columns, results[0], record, 1, NodeType.Plus, 9);
            Row(typeof(IDbTable_BudgetResult), columns, results[1], record, 2, NodeType.Plus, 9);
            Row(typeof(IDbTable_BudgetResult), columns, results[2], record, 2, NodeType.Minus, 9);
            Row(typeof(IDbTable_BudgetResult), columns, results[3], record, 2, NodeType.Plus, 8);
            DalriliaDb.SetValue(results[0], 0, 5m);
            DalriliaDb.SetValue(results[1], 1, 6m);
            DalriliaDb.SetValue(results[2], 0, 7m);

            // Only the matching result is overwritten, losing its own 6 at index 1; the other two
            // keep what they had, and the source is unchanged.
            DalriliaDb.CopyValues(1, 2);
            Assert.Equal(new[] { Tuple.Create(0, 5m) }, DalriliaDb.GetAllValueListValues(results[1], -1, 11));
            Assert.Equal(7m, DalriliaDb.GetValue(results[2], 0));
            Assert.Empty(DalriliaDb.GetAllValueListValues(results[3], -1, 11));
            Assert.Equal(5m, DalriliaDb.GetValue(results[0], 0));
        }

        [Fact]
        public void EnglishLabelsFollowTheRulesAndAreStored()
        {
            // Labels follow rules beyond splitting names at capitals, as the two NodeType cases
            // show; StringComparison shows the plain split.
            Assert.Equal("Employee Entry", Localization.GetEnglishLabel(NodeType.LhsEmployeesEntry));
            Assert.Equal("Rhs Special Rate", Localization.GetEnglishLabel(NodeType.RhsSpecialRateCommunity));
            Assert.Equal("Ordinal Ignore Case", Localization.GetEnglishLabel(StringComparison.OrdinalIgnoreCase));
            // Text after the first underscore goes in brackets, with its underscores kept.
            Assert.Equal("Rate (Annual_Fixed)", Localization.GetEnglishLabel("Rate_Annual_Fixed"));
            Assert.Equal("Acumatica MYOB Adv", Localization.GetEnglishLabel(SoftwareIntegrationType.MyobAdvanced));

            DalriliaDb.ClearCache();
            Assert.Equal("Rhs Special Rate", DalriliaDb.GetLocalizedLabel(NodeType.RhsSpecialRate, AppInfo.EnglishLocal));
            Assert.Equal("Employee Entry", DalriliaDb.GetLocalizedLabel(NodeType.LhsEmployeesEntry, AppInfo.EnglishLocal));
            // The database holds English labels for some node types; Excel has none.
            Assert.Null(DalriliaDb.GetLocalizedLabel(NodeType.Excel, AppInfo.EnglishLocal));
            DalriliaDb.SetLocalizedLabel(NodeType.Excel, AppInfo.EnglishLocal, "Spreadsheet");
            // Cleared so the stored label is read back; it then takes precedence over the rules.
            DalriliaDb.ClearCache();
            Assert.Equal("Spreadsheet", Localization.GetEnglishLabel(NodeType.Excel));
        }

        [Fact]
        public void LocalizedLabelsFallBackToEnglishAndToTheNameWithoutADatabase()
        {
            // With no French label the English one is used, as it is when no language is given.
            Assert.Equal("OD limit", Localization.GetLocalizedLabel(NodeType.ODLimit, "fr-FR"));
            Assert.Equal("OD limit", Localization.GetLocalizedLabel(NodeType.ODLimit));
            DalriliaDb.SetLocalizedLabel(NodeType.ODLimit, "fr-FR", "Découvert");
            DalriliaDb.ClearCache();
            Assert.Equal("Découvert", Localization.GetLocalizedLabel(NodeType.ODLimit, "fr-FR"));

            // Opening a database that does not exist without the create flag leaves DalriliaDb
            // invalid, and labels then fall back to the bare enum name.
            DalriliaDb.Init(new DatabaseDetails(LocalDB.GetLocalDB(Name + "_missing", false)), false);
            Assert.False(DalriliaDb.IsValid);
            Assert.Equal("ODLimit", Localization.GetLocalizedLabel(NodeType.ODLimit, "fr-FR"));
            Assert.Equal("ODLimit", Localization.GetEnglishLabel(NodeType.ODLimit));
        }
    }
}
