/*
 * Gives each test its own newly created local database. The constructor names it, points the
 * static DalriliaDb at it and creates it. Dispose drops it over a connection to the postgres
 * database. The Node and Row helpers insert fixture rows and return their new ids.
 */
using System;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;
using Npgsql;
using Xunit;

// DalriliaDb is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrilia.DataAccessLayer.Tests
{
    /// <summary>
    /// Opens a new database of its own as a caller does, and drops it afterwards.
    /// </summary>
    public abstract class DatabaseTest : IDisposable
    {
        /// <summary>
        /// Twelve hex digits of a new GUID keep the names of test databases apart.
        /// </summary>
        protected readonly string Name = "dalrilia_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        protected readonly DatabaseDetails Details;

        protected DatabaseTest()
        {
            Details = new DatabaseDetails(LocalDB.GetLocalDB(Name, false));
            // Cleared before Init so that values cached while an earlier test's database was open
            // are not served here.
            DalriliaDb.ClearCache();
            DalriliaDb.Init(typeof(PostgreSqlDb));
            // The true flag creates the database, which must not exist yet.
            DalriliaDb.Init(Details, true);
            Assert.True(DalriliaDb.IsValid, DalriliaDb.ConnectionException?.ToString());
        }

        protected class NodeRef : IDbNode
        {
            public int? Id { get; set; }
            public NodeType NodeType { get { return NodeType.RhsSpecialRate; } }
        }

        protected static int Node(NodeType type, string name, int? parent = null, int order = 0)
        {
            return DalriliaDb.Insert(typeof(IDbTable_Node), new[] { "NodeType", "Name", "ParentNodeId", "OrderIndex" }, type, name, parent, order).Value;
        }

        protected static int Row(Type table, string columns, params object[] values)
        {
            // Names are split on commas, so the list takes no spaces, and the values must follow
            // its order.
            return DalriliaDb.Insert(table, columns.Split(','), values).Value;
        }

        public void Dispose()
        {
            // Pooled connections to the test database would block the drop; FORCE ends any
            // sessions still open.
            NpgsqlConnection.ClearAllPools();
            // A database cannot be dropped from a connection to itself, so this connects to
            // postgres instead.
            using (NpgsqlConnection connection = new NpgsqlConnection("Host=" + LocalDB.SocketFolder + ";Database=postgres"))
            {
                connection.Open();
                new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + Name + "\" WITH (FORCE)", connection).ExecuteNonQuery();
            }
        }
    }
}
