/*
 * Tests the setup and basic storage paths of DalriliaDb: the connection config file, refusal of
 * incomplete connection strings, creating a database, the failures Init records in
 * ConnectionException, upgrade version limits, saving and loading an entity, and the plain SQL and
 * single-table helpers. Save and Load are driven through the Section entity. Because DalriliaDb is
 * static, the test that opens a second database points it back before dropping that one.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;
using Xunit;

namespace Dalrilia.DataAccessLayer.Tests
{
    /// <summary>
    /// A section entity as a caller writes one: a setter saves its property unless the entity is loading.
    /// </summary>
    public class Section : IDbEntity, IDbTable_Section
    {
        private bool showDepartmentPercentage;

        public Section(int? nodeId) { NodeId = nodeId; }

        public int? Id { get; set; }
        /// <summary>
        /// There is no public setter, yet the test expects Load to fill this from the stored row.
        /// </summary>
        public int? NodeId { get; private set; }
        public int? ForecastNodeId { get; private set; }
        public int? DepartmentNodeId { get; set; }
        public bool IsLoading { get; set; }
        public bool ShowDepartmentPercentage
        {
            get { return showDepartmentPercentage; }
            // Save gets an expression naming this property, not its value; the test below expects
            // nothing to be written while IsLoading is true.
            set { showDepartmentPercentage = value; DalriliaDb.Save(() => ShowDepartmentPercentage); }
        }

        public string ToDebugString() { return "Section " + Id; }
    }

    public class OpenAndStoreTests : DatabaseTest
    {
        private static readonly string ConfigFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Forecast 5 Ltd", "DalriliaConfig.xml");

        [Fact]
        public void ConfigFileIsWrittenWithTheLocalDatabaseAndKeepsASqlLogin()
        {
            File.Delete(ConfigFile);
            try
            {
                // With no file present, the parameterless constructor writes one for the local
                // default database, reached over the socket folder without SQL authentication.
                DatabaseDetails local = new DatabaseDetails();
                Assert.True(File.Exists(ConfigFile));
                Assert.Equal(LocalDB.GetLocalDB("DalriliaV3_2015", false), local.ConnectionString);
                Assert.Equal(LocalDB.SocketFolder, local.ServerName);
                Assert.Equal("DalriliaV3_2015", local.DatabaseName);
                Assert.False(local.IsSqlAuthentication);

                // The instance is discarded: constructing with SQL login details is what stores
                // them, as the parameterless read that follows shows.
                new DatabaseDetails("localhost", "Budgets", true, "ann", "secret");
                DatabaseDetails saved = new DatabaseDetails();
                Assert.Equal(new[] { "localhost", "Budgets", "ann", "secret" }, new[] { saved.ServerName, saved.DatabaseName, saved.Login, saved.Password });
                Assert.True(saved.IsSqlAuthentication);
            }
            finally
            {
                File.Delete(ConfigFile);
            }
        }

        [Fact]
        public void ConnectionStringWithoutServerOrDatabaseIsRefused()
        {
            Assert.Throws<InvalidServerNameException>(() => new DatabaseDetails("Initial Catalog=a;"));
            Assert.Throws<InvalidDatabaseNameException>(() => new DatabaseDetails("Data Source=localhost;"));
        }

        [Fact]
        public void NewDatabaseHasEveryTableAndTheVersionAndASecondInitDoesNotUpgrade()
        {
            string[] tables = DalriliaDb.GetDataView("SELECT tablename::text FROM pg_tables WHERE schemaname = 'public'").ToTable().Rows
                .Cast<DataRow>().Select(row => (string)row[0]).ToArray();
            // Every IDbTable_ interface except the two named has a table, plus the NodeType and
            // InputDataUnit tables. Except only looks for missing ones, so extra tables in the
            // database pass.
            string[] expected = typeof(IDbTable).Assembly.GetTypes()
                .Where(type => type.IsInterface && type.Name.StartsWith("IDbTable_") && type.Name != "IDbTable_ForecastUser" && type.Name != "IDbTable_LabelList")
                .Select(type => DalriliaDb.GetTableName(type)).Concat(new[] { "NodeType", "InputDataUnit" }).ToArray();
            Assert.Empty(expected.Except(tables));
            Assert.Equal(Enum.GetValues(typeof(NodeType)).Length, DalriliaDb.GetDataView("SELECT * FROM \"NodeType\"").Count);
            Assert.Equal(DalriliaDb.ProgramVersion, DalriliaDb.GetDatabaseVersion());
            Assert.Equal("3.1.0", DalriliaDb.ProgramVersion);
            DalriliaDb.ReindexDB();

            // Emptying NodeType and reopening without the create flag leaves it empty, so a
            // database already at the program version is neither upgraded nor refilled.
            DalriliaDb.ExecuteNonQuery("DELETE FROM \"NodeType\"");
            DalriliaDb.Init(typeof(PostgreSqlDb));
            DalriliaDb.Init(Details, false);
            Assert.True(DalriliaDb.IsValid);
            Assert.Empty(DalriliaDb.GetDataView("SELECT * FROM \"NodeType\""));
        }

        [Fact]
        public void InitReportsEachKindOfFailure()
        {
            // Creating an existing database throws; the failures below are recorded in
            // ConnectionException instead.
            Assert.Throws<DatabaseAlreadyExistsException>(() => DalriliaDb.Init(Details, true));

            DalriliaDb.Init(new DatabaseDetails(DatabaseDetails.GetConnectionString("localhost", Name, true, "dalrilia_reader", "wrong")), false);
            Assert.IsType<InvalidUsernameOrPasswordException>(DalriliaDb.ConnectionException);

            // This login connects but lacks the rights needed, which gives a permission error
            // rather than a login error.
            DalriliaDb.Init(new DatabaseDetails(DatabaseDetails.GetConnectionString("localhost", Name, true, "dalrilia_reader", "reader")), false);
            Assert.False(DalriliaDb.IsValid);
            Assert.IsType<NotEnoughPermissionException>(DalriliaDb.ConnectionException);

            // Reopened on the working database first, because the previous Init left DalriliaDb
            // invalid and SetDatabaseVersion needs a connection.
            DalriliaDb.Init(Details, false);
            DalriliaDb.SetDatabaseVersion("99.0.0");
            DalriliaDb.Init(Details, false);
            Assert.IsType<NewerDatabaseException>(DalriliaDb.ConnectionException);

            DalriliaDb.SetDatabaseVersion("not a version");
            DalriliaDb.Init(Details, false);
            Assert.IsType<InvalidDatabaseVersionException>(DalriliaDb.ConnectionException);

            // A type that is not a database class is recorded as an error, and the previous
            // database type is kept.
            DalriliaDb.Init(typeof(string));
            Assert.IsType<InvalidOperationException>(DalriliaDb.ConnectionException);
            Assert.Equal(typeof(PostgreSqlDb), DalriliaDb.DatabaseType);
        }

        [Fact]
        public void DatabaseWithOtherTablesIsNotADalriliaDatabase()
        {
            string other = Name + "_other";
            DatabaseDetails otherDetails = new DatabaseDetails(LocalDB.GetLocalDB(other, false));
            DalriliaDb.Init(otherDetails, true);
            DalriliaDb.ExecuteNonQuery("DROP TABLE \"DatabaseVersion\"; CREATE TABLE accounts (id integer)");
            DalriliaDb.Init(otherDetails, false);
            // Captured now because the next Init replaces ConnectionException; asserting after
            // cleanup means a failure still drops the extra database.
            Exception refused = DalriliaDb.ConnectionException;
            // Switched back first, since a database cannot be dropped from a connection to itself.
            DalriliaDb.Init(Details, false);
            DalriliaDb.ExecuteNonQuery("DROP DATABASE \"" + other + "\" WITH (FORCE)");
            Assert.IsType<NotAValidDalriliaDatabaseException>(refused);
        }

        [Fact]
        public void OnlyVersionsFromTheOldestImportableOnCanBeUpgraded()
        {
            // The oldest importable version is accepted; 3.0.81 is expected to be refused as
            // older, and a string that is not a version as unparseable.
            DalriliaDb.UpgradeFromPreviousVersion(DalriliaDb.MinVersionCanImport);
            Assert.Throws<InvalidDatabaseVersionException>(() => DalriliaDb.UpgradeFromPreviousVersion("3.0.81"));
            Assert.Throws<InvalidDatabaseVersionException>(() => DalriliaDb.UpgradeFromPreviousVersion("three"));
        }

        [Fact]
        public void EntityIsInsertedSavedAndLoadedButNotWrittenWhileLoading()
        {
            int nodeId = Node(NodeType.RhsSpecialRate, "Sales");
            Section section = new Section(nodeId) { IsLoading = true, DepartmentNodeId = 7 };
            // While IsLoading is true, Save writes nothing and returns false; the insert
            // afterwards assigns an Id of at least IdentitySeed.
            Assert.False(DalriliaDb.Save(section));
            section.IsLoading = false;
            Assert.True(DalriliaDb.Save(section));
            Assert.True(section.Id >= DalriliaDb.IdentitySeed);

            // The setter saves this column itself; DepartmentNodeId has a plain setter, so its
            // change needs the explicit Save.
            section.ShowDepartmentPercentage = true;
            section.DepartmentNodeId = 8;
            Assert.True(DalriliaDb.Save(section));
            section.IsLoading = true;
            // Set while loading, so the stored value stays true for the load below.
            section.ShowDepartmentPercentage = false;

            Section loaded = new Section(null) { IsLoading = true };
            // Load finds the section by node id and fills Id, NodeId and the saved columns; when
            // no section has that node id it returns false.
            Assert.True(DalriliaDb.Load(loaded, nodeId));
            Assert.Equal(new object[] { section.Id, nodeId, 8, true }, new object[] { loaded.Id, loaded.NodeId, loaded.DepartmentNodeId, loaded.ShowDepartmentPercentage });
            Assert.False(DalriliaDb.Load(new Section(null), nodeId + 100));
        }

        [Fact]
        public void PlainCommandsActOnTheNamedTablesAndColumns()
        {
            int sales = Node(NodeType.RhsSpecialRate, "Sales", null, 1);
            Node(NodeType.RhsSpecialRate, "Costs", null, 2);
            Assert.Equal(2, DalriliaDb.ExecuteNonQuery("UPDATE \"Node\" SET \"LevelIndex\" = 1"));
            Assert.Equal(2, DalriliaDb.GetDataView("SELECT * FROM \"Node\"").Count);
            DataSet sets = DalriliaDb.ExecuteGetQuery("SELECT 1; SELECT 2 UNION SELECT 3");
            // A batch of two statements comes back as one table per statement, with one and two
            // rows.
            Assert.Equal(new[] { 1, 2 }, sets.Tables.Cast<DataTable>().Select(table => table.Rows.Count));

            Assert.Equal(5, DalriliaDb.InsertFromImport(typeof(IDbTable_Node), new[] { "Id", "Name" }, 5, "Imported"));
            Assert.True(DalriliaDb.Save("Node", "OrderIndex", "9", "Id", sales.ToString()));
            Assert.Equal(new object[] { "Sales", 9 }, DalriliaDb.GetEntityProperty(sales, "Node", "Name", "OrderIndex"));
            Assert.True(DalriliaDb.SpecificExists("Node", "Id", sales, "OrderIndex", 9));
            Assert.True(DalriliaDb.RemoveRecord("Node", "Id", 5));
            Assert.False(DalriliaDb.Exists("Node", "Id", 5));
        }
    }
}
