/*
 * Builds PostgreSQL text for each facade call. Identifiers are quoted with Quote, and values are
 * passed as @p0, @p1, ... through Run/RunIn, which also picks the connection. State is shared only
 * through loadingConnection and loadingTransaction: OnLoading sets them, Loaded commits and clears
 * them, and every command on the current database between the two runs in that transaction,
 * including the InitTable, LoadViews and LoadStoreProcedures calls. Table names come from
 * DalriliaDb.GetTableName, and rows of node tables are located by NodeId through KeyColumn. Period
 * values live in ValueList keyed by node and index, with -1 as the opening. Consolidated values
 * are materialized in ConsolidationValueList.
 */
using Dalrilia.Common;
using Dalrilia.DataAccessLayer.Properties;
using Npgsql;
using NpgsqlTypes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// The IDalriliaDb backend on PostgreSQL, through Npgsql. Every command opens its own
    /// connection, except between OnLoading and Loaded, where the upgrade runs in one transaction.
    /// </summary>
    public partial class PostgreSqlDb : IDalriliaDb
    {
        /// <summary>
        /// The database connected to for CREATE DATABASE and the existence check, since the target
        /// may not exist yet.
        /// </summary>
        private const string MaintenanceDatabase = "postgres";

        /// <summary>
        /// Tables made by this class rather than from an IDbTable_ interface; GetDatabaseVersion
        /// counts them as its own when it decides whether a database without a version is new.
        /// </summary>
        private static readonly string[] OwnTables = { "DatabaseVersion", "LocalizedLabel", "IntegrationSegments", "IntegrationSubAccounts", "XeroToken", "NodeType", "InputDataUnit" };
        private static readonly string[] ValueKeys = { "NodeId", "Index" };

        /// <summary>
        /// Non-null only between OnLoading and Loaded; while set, RunIn sends every command for the
        /// current database through this connection instead of opening one.
        /// </summary>
        private NpgsqlConnection loadingConnection;
        private NpgsqlTransaction loadingTransaction;

        public DatabaseDetails DatabaseDetails { get; set; }

        /// <summary>
        /// The first value of each identity column made here, so the first row of a fresh table
        /// gets Id 1000.
        /// </summary>
        public int IdentitySeed { get { return 1000; } }

        #region Connections and commands

        /// <summary>
        /// The caller owns the returned connection and must dispose it. A null database means the
        /// one in DatabaseDetails. A server rejection whose SQLSTATE is in class 28 (invalid
        /// authorization) becomes InvalidUsernameOrPasswordException after the unopened connection
        /// is disposed.
        /// </summary>
        private NpgsqlConnection OpenConnection(string database = null)
        {
            NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
            {
                Host = DatabaseDetails.ServerName,
                Database = database ?? DatabaseDetails.DatabaseName
            };
            // Without a SQL login, Npgsql logs in as the operating system's user.
            if (DatabaseDetails.IsSqlAuthentication)
            {
                builder.Username = DatabaseDetails.Login;
                builder.Password = DatabaseDetails.Password;
            }
            NpgsqlConnection connection = new NpgsqlConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch (PostgresException ex) when (ex.SqlState.StartsWith("28"))
            {
                connection.Dispose();
                throw new InvalidUsernameOrPasswordException();
            }
            return connection;
        }

        // Runs a command whose parameters are @p0, @p1, ... in the order of args.
        private T Run<T>(string sql, Func<NpgsqlCommand, T> run, params object[] args)
        {
            return RunIn(null, sql, run, args);
        }

        /// <summary>
        /// A null database means the current one, and only then is the loading connection reused; a
        /// named database always gets a fresh connection. The finally block disposes only
        /// connections opened here, so the loading connection stays open until Loaded.
        /// </summary>
        private T RunIn<T>(string database, string sql, Func<NpgsqlCommand, T> run, params object[] args)
        {
            NpgsqlConnection connection = database == null && loadingConnection != null ? loadingConnection : OpenConnection(database);
            try
            {
                // A command on the loading connection is given its transaction, so its work
                // commits together with the rest in Loaded.
                using (NpgsqlCommand command = new NpgsqlCommand(sql, connection, connection == loadingConnection ? loadingTransaction : null))
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        command.Parameters.Add(Parameter("p" + i, args[i]));
                    }
                    return run(command);
                }
            }
            finally
            {
                if (connection != loadingConnection)
                {
                    connection.Dispose();
                }
            }
        }

        /// <summary>
        /// Converts values into forms that match how the SQL uses them. An enum becomes its
        /// integer; int?[] loses its nulls and becomes int[] for ANY(...), so { 5, null, 7 } is
        /// sent as { 5, 7 }; NodeType[] becomes int[]; null becomes DBNull.
        /// </summary>
        private static NpgsqlParameter Parameter(string name, object value)
        {
            if (value is Enum)
                value = Convert.ToInt32(value);
            else if (value is int?[] ids)
                value = ids.Where(id => id.HasValue).Select(id => id.Value).ToArray();
            else if (value is NodeType[] types)
                value = types.Select(type => (int)type).ToArray();
            return new NpgsqlParameter(name, value ?? DBNull.Value);
        }

        private int NonQuery(string sql, params object[] args)
        {
            return Run(sql, command => command.ExecuteNonQuery(), args);
        }

        /// <summary>
        /// Both "no row" and a SQL NULL come back as null, so callers test a single case.
        /// </summary>
        private object Scalar(string sql, params object[] args)
        {
            object value = Run(sql, command => command.ExecuteScalar(), args);
            return value is DBNull ? null : value;
        }

        /// <summary>
        /// Reads the first column of every row in order. A NULL becomes default(T), so it reads as
        /// 0 for int while int? keeps it null.
        /// </summary>
        private T[] Column<T>(string sql, params object[] args)
        {
            return Run(sql, command =>
            {
                List<T> values = new List<T>();
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        values.Add(reader.IsDBNull(0) ? default(T) : reader.GetFieldValue<T>(0));
                    }
                }
                return values.ToArray();
            }, args);
        }

        private DataSet Fill(string sql, params object[] args)
        {
            return Run(sql, command =>
            {
                DataSet dataSet = new DataSet();
                using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(command))
                {
                    adapter.Fill(dataSet);
                }
                return dataSet;
            }, args);
        }

        private DataTable Table(string sql, params object[] args)
        {
            DataSet dataSet = Fill(sql, args);
            // A command that yields no result set gives an empty table rather than an index error.
            return dataSet.Tables.Count > 0 ? dataSet.Tables[0] : new DataTable();
        }

        private DataView View(string sql, params object[] args)
        {
            return Table(sql, args).DefaultView;
        }

        /// <summary>
        /// Doubles any inner double quote and wraps the name, so PostgreSQL keeps its case: Record
        /// becomes "Record" and a"b becomes "a""b".
        /// </summary>
        private static string Quote(string name)
        {
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// A null result (no row or NULL) stays null; any numeric type the server returns is
        /// narrowed with Convert.ToInt32.
        /// </summary>
        private static int? ToInt(object value)
        {
            return value == null ? (int?)null : Convert.ToInt32(value);
        }

        /// <summary>
        /// Converts a column value to a property's type. A nullable type uses its underlying type,
        /// an enum takes the integer through Enum.ToObject, and anything else goes through
        /// Convert.ChangeType in the invariant culture. For example, 2 read for a DCFrequency
        /// property becomes (DCFrequency)2.
        /// </summary>
        private static object ConvertTo(object value, Type type)
        {
            if (value == null || value is DBNull)
                return null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            return target.IsEnum ? Enum.ToObject(target, value) : Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Database, schema and upgrade

        /// <summary>
        /// Checks first so that an existing name raises DatabaseAlreadyExistsException, which the
        /// caller can catch to open the database instead. The statement runs on the maintenance
        /// database on its own connection, outside any loading transaction.
        /// </summary>
        public void CreateDatabase(string name)
        {
            if (DatabaseExists(name))
                throw new DatabaseAlreadyExistsException();
            RunIn(MaintenanceDatabase, "CREATE DATABASE " + Quote(name), command => command.ExecuteNonQuery());
        }

        public bool DatabaseExists(string name)
        {
            return RunIn(MaintenanceDatabase, "SELECT EXISTS (SELECT 1 FROM pg_database WHERE datname = @p0)", command => (bool)command.ExecuteScalar(), name);
        }

        /// <summary>
        /// True only with USAGE on the current schema plus SELECT, INSERT, UPDATE and DELETE on
        /// every ordinary table (relkind 'r') in it; a schema with no tables passes on USAGE alone.
        /// </summary>
        public bool HasEnoughGeneralPermission()
        {
            return (bool)Scalar(@"SELECT has_schema_privilege(current_schema(), 'USAGE') AND NOT EXISTS (
                SELECT 1 FROM pg_class c WHERE c.relnamespace = current_schema()::regnamespace AND c.relkind = 'r'
                AND NOT (has_table_privilege(c.oid, 'SELECT') AND has_table_privilege(c.oid, 'INSERT')
                    AND has_table_privilege(c.oid, 'UPDATE') AND has_table_privilege(c.oid, 'DELETE')))");
        }

        /// <summary>
        /// Views (relkind 'v') are checked as well as tables. pg_has_role with USAGE holds when the
        /// current user is the owner or inherits the owner's role, and an empty schema passes on
        /// CREATE alone.
        /// </summary>
        public bool HasEnoughPermissionForUpgrade()
        {
            // Creating needs CREATE on the schema; dropping needs to own what is there.
            return (bool)Scalar(@"SELECT has_schema_privilege(current_schema(), 'CREATE') AND NOT EXISTS (
                SELECT 1 FROM pg_class c WHERE c.relnamespace = current_schema()::regnamespace AND c.relkind IN ('r', 'v')
                AND NOT pg_has_role(c.relowner, 'USAGE'))");
        }

        /// <summary>
        /// Returns the stored version, or null for a database this class may set up, meaning one
        /// with no version row whose tables are all named by IDbTable_ interfaces or OwnTables. An
        /// empty schema also gives null. Any other table raises NotAValidDalriliaDatabaseException.
        /// </summary>
        public string GetDatabaseVersion()
        {
            string[] tables = Column<string>("SELECT tablename::text FROM pg_tables WHERE schemaname = current_schema()");
            if (tables.Contains("DatabaseVersion"))
            {
                // Reads one row with LIMIT 1; SetDatabaseVersion keeps only one.
                string version = (string)Scalar("SELECT \"Version\" FROM \"DatabaseVersion\" LIMIT 1");
                if (version != null)
                    return version;
            }
            // Own table names come from every interface in IDbTable's assembly whose name starts
            // with IDbTable_, through the same GetTableName that InitTable uses.
            IEnumerable<string> ours = typeof(IDbTable).Assembly.GetTypes()
                .Where(type => type.IsInterface && type.Name.StartsWith(typeof(IDbTable).Name + "_"))
                .Select(type => DalriliaDb.GetTableName(type))
                .Concat(OwnTables);
            // Only this backend's tables, from an upgrade that did not finish, count as a new database.
            if (tables.Except(ours).Any())
                throw new NotAValidDalriliaDatabaseException();
            return null;
        }

        public void SetDatabaseVersion(string value)
        {
            // Deleting before inserting in one command keeps a single version row. DatabaseVersion
            // must already exist, and OnLoading creates it.
            NonQuery("DELETE FROM \"DatabaseVersion\"; INSERT INTO \"DatabaseVersion\" (\"Version\") VALUES (@p0);", value);
        }

        /// <summary>
        /// Creates or extends a type's table, so running it again only adds what is new and never
        /// drops or retypes a column. An enum gets a Value/Name lookup table with one row per
        /// member, and ON CONFLICT DO NOTHING leaves an existing value's name as stored.
        /// </summary>
        public void InitTable(Type type)
        {
            string table = Quote(DalriliaDb.GetTableName(type));
            if (type.IsEnum)
            {
                NonQuery("CREATE TABLE IF NOT EXISTS " + table + " (\"Value\" integer PRIMARY KEY, \"Name\" text NOT NULL)");
                foreach (object member in Enum.GetValues(type))
                {
                    NonQuery("INSERT INTO " + table + " (\"Value\", \"Name\") VALUES (@p0, @p1) ON CONFLICT DO NOTHING", Convert.ToInt32(member), member.ToString());
                }
                return;
            }
            // Id is GENERATED BY DEFAULT, so an insert may supply its own Id (as InsertFromImport
            // allows) and otherwise gets the next one from IdentitySeed.
            StringBuilder sql = new StringBuilder("CREATE TABLE IF NOT EXISTS " + table + " (\"Id\" integer GENERATED BY DEFAULT AS IDENTITY (START WITH " + IdentitySeed + ") PRIMARY KEY);");
            // Grouping by name gives one column when two interfaces declare the same property; the
            // first one's type decides the column type.
            string[] columns = DalriliaDb.GetProperties(type).GroupBy(property => property.Name)
                .Select(group => "ADD COLUMN IF NOT EXISTS " + Quote(group.Key) + " " + ColumnType(group.First().PropertyType)).ToArray();
            // A type with no properties gets only the Id table and no ALTER statement.
            if (columns.Length > 0)
                sql.Append("ALTER TABLE " + table + " " + string.Join(", ", columns) + ";");
            NonQuery(sql.ToString());
        }

        /// <summary>
        /// Maps a property type to a column type; anything not listed, enums included, becomes
        /// integer. Nullable and reference types give a nullable column, and other value types get
        /// NOT NULL with a default. For example, bool gives boolean NOT NULL DEFAULT false, int?
        /// gives integer and string gives text.
        /// </summary>
        private static string ColumnType(Type type)
        {
            Type nullable = Nullable.GetUnderlyingType(type);
            Type t = nullable ?? type;
            string sql = t == typeof(decimal) ? "numeric" : t == typeof(bool) ? "boolean" : t == typeof(string) ? "text"
                : t == typeof(DateTime) ? "timestamp" : t == typeof(Guid) ? "uuid" : "integer";
            if (nullable != null || !t.IsValueType)
                return sql;
            // The column of a non-nullable property takes the type's default, so an insert may leave it out.
            string defaultValue = t == typeof(bool) ? "false" : t == typeof(DateTime) ? "'0001-01-01'"
                : t == typeof(Guid) ? "'00000000-0000-0000-0000-000000000000'" : "0";
            return sql + " NOT NULL DEFAULT " + defaultValue;
        }

        public void DropTable(Type type)
        {
            // CASCADE drops the shared views too; LoadViews makes them again.
            NonQuery("DROP TABLE IF EXISTS " + Quote(DalriliaDb.GetTableName(type)) + " CASCADE");
        }

        /// <summary>
        /// Opens the connection and transaction that later commands on this database share until
        /// Loaded. It then creates the tables that no IDbTable_ interface describes.
        /// LocalizedLabel's primary key (Key, Local) is what SetLocalizedLabel's ON CONFLICT
        /// targets.
        /// </summary>
        public void OnLoading()
        {
            loadingConnection = OpenConnection();
            loadingTransaction = loadingConnection.BeginTransaction();
            string identity = "\"Id\" integer GENERATED BY DEFAULT AS IDENTITY (START WITH " + IdentitySeed + ") PRIMARY KEY";
            NonQuery("CREATE TABLE IF NOT EXISTS \"DatabaseVersion\" (\"Version\" text NOT NULL);"
                + "CREATE TABLE IF NOT EXISTS \"LocalizedLabel\" (\"Key\" text, \"Local\" text, \"Label\" text, PRIMARY KEY (\"Key\", \"Local\"));"
                + "CREATE TABLE IF NOT EXISTS \"IntegrationSegments\" (" + identity + ", \"ForecastNodeId\" integer, \"SegmentID\" integer, \"SegmentName\" text, \"IsSelected\" boolean NOT NULL DEFAULT false);"
                + "CREATE TABLE IF NOT EXISTS \"IntegrationSubAccounts\" (" + identity + ", \"ForecastNodeId\" integer, \"SubAccountID\" text, \"SubAccountName\" text);");
        }

        public void LoadViews()
        {
            // The sums, consolidation and Pronto queries read the view that this script creates.
            NonQuery(Resources.vBudgetResultWithData);
        }

        public void LoadStoreProcedures()
        {
            // Both scripts run as one command. LoadTree, DeleteTree, GetNodeIdsByName,
            // ExportForecast and the consolidation queries call the stp_LoadTree and
            // stp_ConsolidationTree functions.
            NonQuery(Resources.stp_LoadTree + Resources.stp_ConsolidationTree);
        }

        /// <summary>
        /// Commits everything done since OnLoading and clears both fields, so later commands go
        /// back to opening their own connections.
        /// </summary>
        public void Loaded()
        {
            loadingTransaction.Commit();
            loadingConnection.Dispose();
            loadingTransaction = null;
            loadingConnection = null;
        }

        /// <summary>
        /// PostgreSQL only reindexes the database it is connected to, so the name passed is that of
        /// the configured database.
        /// </summary>
        public void ReindexDB()
        {
            NonQuery("REINDEX DATABASE " + Quote(DatabaseDetails.DatabaseName));
        }

        /// <summary>
        /// A version that cannot be parsed is wrapped, with its parse error, in
        /// InvalidDatabaseVersionException; a parsed version older than
        /// DalriliaDb.MinVersionCanImport throws it without an inner exception. Version.Parse needs
        /// at least two parts, so "3" fails to parse while "3.0" parses.
        /// </summary>
        public void FixPreviousVersion(string version)
        {
            bool tooOld;
            try
            {
                tooOld = Utilities.CompareVersion(version, DalriliaDb.MinVersionCanImport) < 0;
            }
            catch (Exception ex)
            {
                throw new InvalidDatabaseVersionException(ex);
            }
            // This backend has no earlier schema, so a version it can import needs no change.
            if (tooOld)
                throw new InvalidDatabaseVersionException();
        }

        /// <summary>
        /// Lists, one per line, the nodes whose ParentNodeId names no Node row; an empty string
        /// means none. A line reads, for example: Node 1005 (Sales): its parent 1000 no longer
        /// exists.
        /// </summary>
        public string CheckError()
        {
            DataTable orphans = Table("SELECT n.\"Id\", n.\"Name\", n.\"ParentNodeId\" FROM \"Node\" n WHERE n.\"ParentNodeId\" IS NOT NULL"
                + " AND NOT EXISTS (SELECT 1 FROM \"Node\" p WHERE p.\"Id\" = n.\"ParentNodeId\") ORDER BY n.\"Id\"");
            return string.Join(Environment.NewLine, orphans.Rows.Cast<DataRow>()
                .Select(row => "Node " + row["Id"] + " (" + row["Name"] + "): its parent " + row["ParentNodeId"] + " no longer exists"));
        }

        #endregion

        #region Entities and plain commands

        public int? Insert(string table, IEnumerable<string> columns, IEnumerable<object> values)
        {
            string[] names = columns.ToArray();
            string sql = "INSERT INTO " + Quote(table)
                + (names.Length == 0 ? " DEFAULT VALUES" : " (" + string.Join(", ", names.Select(Quote)) + ") VALUES (" + string.Join(", ", names.Select((name, i) => "@p" + i)) + ")")
                + " RETURNING \"Id\"";
            return ToInt(Scalar(sql, values.ToArray()));
        }

        public int? InsertFromImport(string table, IEnumerable<string> columns, IEnumerable<object> values)
        {
            // The identity is BY DEFAULT, so an "Id" among the columns is kept as given.
            return Insert(table, columns, values);
        }

        public bool Save(IDbTable entity, IEnumerable<string> columns, IEnumerable<object> values)
        {
            string table = DalriliaDb.GetTableName(entity);
            if (!entity.Id.HasValue)
            {
                entity.Id = Insert(table, columns, values);
                return entity.Id.HasValue;
            }
            string[] names = columns.ToArray();
            List<object> args = values.ToList();
            args.Add(entity.Id);
            string sets = string.Join(", ", names.Select((name, i) => Quote(name) + " = @p" + i));
            return NonQuery("UPDATE " + Quote(table) + " SET " + sets + " WHERE \"Id\" = @p" + names.Length, args.ToArray()) > 0;
        }

        /// <summary>
        /// Reads Id and the named columns from the first row whose key column equals nodeId, then
        /// sets each property by name through its setter, private setters included. A column with
        /// no matching property, or a property without a setter, is skipped. With no row the method
        /// returns false and the entity is left untouched.
        /// </summary>
        public bool Load(IDbTable entity, int? nodeId, IEnumerable<string> columns)
        {
            string table = DalriliaDb.GetTableName(entity);
            string[] names = columns.ToArray();
            string sql = "SELECT \"Id\"" + string.Concat(names.Select(name => ", " + Quote(name))) + " FROM " + Quote(table)
                + " WHERE " + KeyColumn(table) + " = @p0 LIMIT 1";
            return Run(sql, command =>
            {
                using (NpgsqlDataReader reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                        return false;
                    entity.Id = reader.GetInt32(0);
                    // Reader column i + 1 belongs to names[i] because column 0 is Id.
                    for (int i = 0; i < names.Length; i++)
                    {
                        PropertyInfo property = entity.GetType().GetProperty(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                        MethodInfo setter = property?.GetSetMethod(true);
                        setter?.Invoke(entity, new[] { ConvertTo(reader.GetValue(i + 1), property.PropertyType) });
                    }
                    return true;
                }
            }, nodeId);
        }

        // A row is found by its NodeId where the table has one, else (the Node table) by its Id.
        private static string KeyColumn(string table)
        {
            // Finds the interface named IDbTable_ plus the table name in IDbTable's namespace. An
            // unknown name, or an interface that is not IDbNodeId, falls back to Id.
            Type type = typeof(IDbTable).Assembly.GetType(typeof(IDbTable).Namespace + "." + typeof(IDbTable).Name + "_" + table);
            return type != null && typeof(IDbNodeId).IsAssignableFrom(type) ? "\"NodeId\"" : "\"Id\"";
        }

        /// <summary>
        /// Returns the requested columns of the first matching row in order, with NULL as null, or
        /// null when no row matches.
        /// </summary>
        public object[] GetEntityProperty(int? nodeId, string table, params string[] prop)
        {
            DataTable row = Table("SELECT " + string.Join(", ", prop.Select(Quote)) + " FROM " + Quote(table) + " WHERE " + KeyColumn(table) + " = @p0 LIMIT 1", nodeId);
            return row.Rows.Count == 0 ? null : row.Rows[0].ItemArray.Select(value => value is DBNull ? null : value).ToArray();
        }

        /// <summary>
        /// Only the identifier is a parameter; the table and column names are quoted into the text.
        /// </summary>
        public bool Exists(string tableName, string columnName, int? identifier)
        {
            return (bool)Scalar("SELECT EXISTS (SELECT 1 FROM " + Quote(tableName) + " WHERE " + Quote(columnName) + " = @p0)", identifier);
        }

        public bool SpecificExists(string tableName, string columnName, int? identifier, string columnName2, int? identifier2)
        {
            return (bool)Scalar("SELECT EXISTS (SELECT 1 FROM " + Quote(tableName) + " WHERE " + Quote(columnName) + " = @p0 AND " + Quote(columnName2) + " = @p1)", identifier, identifier2);
        }

        /// <summary>
        /// Both texts are bound as parameters. The result is true when at least one row had the
        /// identifier value.
        /// </summary>
        public bool Save(string table, string updateColumnName, string updateValue, string identifierColumn, string identifierValue)
        {
            string sql = "UPDATE " + Quote(table) + " SET " + Quote(updateColumnName) + " = @p0 WHERE " + Quote(identifierColumn) + " = @p1";
            return Run(sql, command =>
            {
                // Sent untyped, so the server converts the texts to the columns' types.
                foreach (NpgsqlParameter parameter in command.Parameters)
                    parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
                return command.ExecuteNonQuery();
            }, updateValue, identifierValue) > 0;
        }

        /// <summary>
        /// Deletes every row with the value and returns true when any was removed.
        /// </summary>
        public bool RemoveRecord(string tableName, string columnName, int? identifier)
        {
            return NonQuery("DELETE FROM " + Quote(tableName) + " WHERE " + Quote(columnName) + " = @p0", identifier) > 0;
        }

        public int ExecuteNonQuery(string command)
        {
            return NonQuery(command);
        }

        public DataView GetDataView(string command)
        {
            return View(command);
        }

        public DataSet ExecuteGetQuery(string query)
        {
            return Fill(query);
        }

        public DataTable GetXeroDetails(string query)
        {
            return Table(query);
        }

        #endregion

        #region Tree

        /// <summary>
        /// A null id is split out because "= NULL" never matches; it lists the root nodes. Children
        /// come in OrderIndex order, with Id breaking ties.
        /// </summary>
        public DataTable LoadChildren(int? id)
        {
            return id.HasValue
                ? Table("SELECT * FROM \"Node\" WHERE \"ParentNodeId\" = @p0 ORDER BY \"OrderIndex\", \"Id\"", id)
                : Table("SELECT * FROM \"Node\" WHERE \"ParentNodeId\" IS NULL ORDER BY \"OrderIndex\", \"Id\"");
        }

        /// <summary>
        /// Returns the Node rows of the ids that stp_LoadTree yields for id, in the order of that
        /// function's SortPath.
        /// </summary>
        public DataTable LoadTree(int? id)
        {
            return Table("SELECT n.* FROM \"stp_LoadTree\"(@p0) t JOIN \"Node\" n ON n.\"Id\" = t.\"NodeId\" ORDER BY t.\"SortPath\"", id);
        }

        /// <summary>
        /// Collects the ids stp_LoadTree yields for nodeId. In one command it deletes their rows
        /// from every table in the schema that has a NodeId column, found at run time, and then the
        /// Node rows themselves. A null nodeId or an empty tree returns false without deleting
        /// anything.
        /// </summary>
        public bool DeleteTree(int? nodeId)
        {
            int[] ids = nodeId.HasValue ? Column<int>("SELECT \"NodeId\" FROM \"stp_LoadTree\"(@p0)", nodeId) : new int[0];
            if (ids.Length == 0)
                return false;
            string[] tables = Column<string>("SELECT c.relname::text FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid"
                + " WHERE c.relnamespace = current_schema()::regnamespace AND c.relkind = 'r' AND a.attname = 'NodeId' AND NOT a.attisdropped");
            NonQuery(string.Concat(tables.Select(table => "DELETE FROM " + Quote(table) + " WHERE \"NodeId\" = ANY(@p0);"))
                + "DELETE FROM \"Node\" WHERE \"Id\" = ANY(@p0);", ids);
            return true;
        }

        public bool IsReferenced(IDbNode node)
        {
            return GetReferenceNodeIds(node).Any();
        }

        /// <summary>
        /// Returns the SourceNodeId of each ReferenceNode row that targets this node, in row order,
        /// without nulls; IsReferenced is true when there is at least one.
        /// </summary>
        public IEnumerable<int> GetReferenceNodeIds(IDbNode node)
        {
            return Column<int?>("SELECT \"SourceNodeId\" FROM \"ReferenceNode\" WHERE \"TargetNodeId\" = @p0 ORDER BY \"Id\"", node.Id)
                .Where(id => id.HasValue).Select(id => id.Value).ToArray();
        }

        /// <summary>
        /// Depth &gt; 0 leaves out the forecast node itself.
        /// </summary>
        public object[] GetNodeIdsByName(int? forecastNodeId, string nodePathByName)
        {
            // stp_LoadTree joins the names below the forecast with "\", as NodePathByName holds them.
            return Column<int>("SELECT \"NodeId\" FROM \"stp_LoadTree\"(@p0) WHERE \"Depth\" > 0 AND \"NamePath\" = @p1 ORDER BY \"SortPath\"", forecastNodeId, nodePathByName)
                .Cast<object>().ToArray();
        }

        public object[] GetChildrenNodeIdsOfType(int? parentNodeId, NodeType[] nodetype)
        {
            // Only direct children whose type is in nodetype; Parameter sends the NodeType[] as
            // int[] for ANY.
            return Column<int>("SELECT \"Id\" FROM \"Node\" WHERE \"ParentNodeId\" = @p0 AND \"NodeType\" = ANY(@p1) ORDER BY \"OrderIndex\", \"Id\"", parentNodeId, nodetype)
                .Cast<object>().ToArray();
        }

        public DataView ExportForecast(int? selectedforecastid, bool noValues = false)
        {
            // With values, the LEFT JOIN gives one row per ValueList entry, and a single row with
            // null Index and Value for a node that has none.
            return noValues
                ? View("SELECT n.* FROM \"stp_LoadTree\"(@p0) t JOIN \"Node\" n ON n.\"Id\" = t.\"NodeId\" ORDER BY t.\"SortPath\"", selectedforecastid)
                : View("SELECT n.*, v.\"Index\", v.\"Value\" FROM \"stp_LoadTree\"(@p0) t JOIN \"Node\" n ON n.\"Id\" = t.\"NodeId\""
                    + " LEFT JOIN \"ValueList\" v ON v.\"NodeId\" = n.\"Id\" ORDER BY t.\"SortPath\", v.\"Index\"", selectedforecastid);
        }

        #endregion

        #region Values and labels

        // Replaces one value where the keys match, or inserts it; keyValues and value are parameter
        // names or literals.
        private static string ReplaceValueCommand(string table, string[] keys, string[] keyValues, string value)
        {
            // For ValueList this builds WITH u AS (UPDATE ... SET "Value" = @p2 WHERE "NodeId" =
            // @p0 AND "Index" = @p1 RETURNING 1) INSERT ... SELECT @p0, @p1, @p2 WHERE NOT EXISTS
            // (SELECT 1 FROM u). The insert runs only when nothing was updated, and no unique key
            // is needed. A NULL key never matches, so it always inserts.
            string match = string.Join(" AND ", keys.Select((key, i) => Quote(key) + " = " + keyValues[i]));
            return "WITH u AS (UPDATE " + Quote(table) + " SET \"Value\" = " + value + " WHERE " + match + " RETURNING 1) INSERT INTO " + Quote(table)
                + " (" + string.Join(", ", keys.Select(Quote)) + ", \"Value\") SELECT " + string.Join(", ", keyValues) + ", " + value + " WHERE NOT EXISTS (SELECT 1 FROM u);";
        }

        /// <summary>
        /// A missing row gives defaultValue. Index -1 is the opening that GetOpening and SetOpening
        /// use.
        /// </summary>
        public decimal GetValue(int? nodeId, int index = 0, decimal defaultValue = 0)
        {
            object value = Scalar("SELECT \"Value\" FROM \"ValueList\" WHERE \"NodeId\" = @p0 AND \"Index\" = @p1 LIMIT 1", nodeId, index);
            return value == null ? defaultValue : (decimal)value;
        }

        public decimal GetSingleValue(int? nodeId, int index, decimal defaultValue = 0)
        {
            return GetValue(nodeId, index, defaultValue);
        }

        /// <summary>
        /// Both bounds are inclusive, and only stored indexes appear; gaps are not filled.
        /// </summary>
        public Tuple<int, decimal>[] GetAllValues(int? nodeId, int fromIndex, int toIndex)
        {
            return Table("SELECT \"Index\", \"Value\" FROM \"ValueList\" WHERE \"NodeId\" = @p0 AND \"Index\" BETWEEN @p1 AND @p2 ORDER BY \"Index\"", nodeId, fromIndex, toIndex)
                .Rows.Cast<DataRow>().Select(row => Tuple.Create((int)row[0], (decimal)row[1])).ToArray();
        }

        public void SetValue(int? nodeId, int index, decimal value)
        {
            NonQuery(ReplaceValueCommand("ValueList", ValueKeys, new[] { "@p0", "@p1" }, "@p2"), nodeId, index, value);
        }

        public void SetSingleValue(int? nodeId, int index, decimal value)
        {
            SetValue(nodeId, index, value);
        }

        /// <summary>
        /// Produces the same statement as SetValue with literals in place of parameters, for a
        /// batch run later through SetValues. The invariant culture keeps a dot as the decimal
        /// separator, so 1250.50 stays 1250.50 whatever the current culture. A null node is written
        /// as NULL.
        /// </summary>
        public string GetValueListUpdateScript(int? nodeId, int index, decimal value)
        {
            string node = nodeId.HasValue ? nodeId.Value.ToString(CultureInfo.InvariantCulture) : "NULL";
            return ReplaceValueCommand("ValueList", ValueKeys, new[] { node, index.ToString(CultureInfo.InvariantCulture) }, value.ToString(CultureInfo.InvariantCulture));
        }

        public void SetValues(string command)
        {
            NonQuery(command);
        }

        public decimal GetOpening(int? nodeId, decimal defaultValue = 0)
        {
            return GetValue(nodeId, -1, defaultValue);
        }

        public void SetOpening(int? nodeId, decimal value)
        {
            SetValue(nodeId, -1, value);
        }

        /// <summary>
        /// Adds the opening (-1) and indexes 0 through index, and COALESCE gives 0 when there are
        /// none. For example, an opening of 100 with 10 and 20 at indexes 0 and 1 gives 130 for
        /// index 1.
        /// </summary>
        public decimal GetBalance(int? nodeId, int index)
        {
            return (decimal)Scalar("SELECT COALESCE(SUM(\"Value\"), 0) FROM \"ValueList\" WHERE \"NodeId\" = @p0 AND \"Index\" BETWEEN -1 AND @p1", nodeId, index);
        }

        /// <summary>
        /// Pairs each BudgetResult of the source budget with the target budget's result for the
        /// same record, data type and currency; IS NOT DISTINCT FROM lets two nulls match. It
        /// deletes the paired targets' ValueList rows, then copies the source rows onto the target
        /// node ids. Both statements run in one command, delete first, and sources with no target
        /// partner are not copied.
        /// </summary>
        public void CopyValues(int? fromBudgetNodeId, int? toBudgetNodeId)
        {
            const string match = " t.\"RecordNodeId\" IS NOT DISTINCT FROM s.\"RecordNodeId\" AND t.\"BudgetDataType\" = s.\"BudgetDataType\""
                + " AND t.\"CurrencyNodeId\" IS NOT DISTINCT FROM s.\"CurrencyNodeId\" AND s.\"BudgetNodeId\" = @p0 AND t.\"BudgetNodeId\" = @p1";
            NonQuery("DELETE FROM \"ValueList\" v USING \"BudgetResult\" s, \"BudgetResult\" t WHERE v.\"NodeId\" = t.\"NodeId\" AND" + match + ";"
                + "INSERT INTO \"ValueList\" (\"NodeId\", \"Index\", \"Value\") SELECT t.\"NodeId\", v.\"Index\", v.\"Value\""
                + " FROM \"BudgetResult\" s JOIN \"BudgetResult\" t ON" + match + " JOIN \"ValueList\" v ON v.\"NodeId\" = s.\"NodeId\";",
                fromBudgetNodeId, toBudgetNodeId);
        }

        // An enum value is keyed by its type and name, anything else by its text.
        private static string LabelKey(object obj)
        {
            // For example, NodeType.LhsReceipts gives Dalrilia.Common.NodeType.LhsReceipts.
            return obj is Enum ? obj.GetType().FullName + "." + obj : obj.ToString();
        }

        /// <summary>
        /// Returns null when no label is stored for that key and locale.
        /// </summary>
        public string GetLocalizedLabel(object obj, string local)
        {
            return (string)Scalar("SELECT \"Label\" FROM \"LocalizedLabel\" WHERE \"Key\" = @p0 AND \"Local\" = @p1", LabelKey(obj), local);
        }

        /// <summary>
        /// Inserts the label, or replaces it when one already exists for the key and locale,
        /// relying on the (Key, Local) primary key that OnLoading creates.
        /// </summary>
        public void SetLocalizedLabel(object obj, string local, string value)
        {
            NonQuery("INSERT INTO \"LocalizedLabel\" (\"Key\", \"Local\", \"Label\") VALUES (@p0, @p1, @p2)"
                + " ON CONFLICT (\"Key\", \"Local\") DO UPDATE SET \"Label\" = EXCLUDED.\"Label\"", LabelKey(obj), local, value);
        }

        #endregion

        #region Record lookups and sums

        private int? RecordColumn(int? recordNodeId, string column)
        {
            // Returns null both when no record has this NodeId and when the column is NULL.
            return ToInt(Scalar("SELECT " + Quote(column) + " FROM \"Record\" WHERE \"NodeId\" = @p0 LIMIT 1", recordNodeId));
        }

        private IEnumerable<int> RecordsWhere(string column, int? nodeId)
        {
            // Distinct NodeIds in ascending order; a null nodeId matches nothing because "= NULL"
            // is never true.
            return Column<int>("SELECT DISTINCT \"NodeId\" FROM \"Record\" WHERE " + Quote(column) + " = @p0 AND \"NodeId\" IS NOT NULL ORDER BY \"NodeId\"", nodeId);
        }

        public int? GetCurrencyNodeId(int? recordNodeId)
        {
            return RecordColumn(recordNodeId, "CurrencyNodeId");
        }

        public int? GetBankAccountNodeId(int? recordNodeId)
        {
            return RecordColumn(recordNodeId, "BankNodeId");
        }

        public int? GetSalesTaxRateNodeId(int? recordNodeId)
        {
            return RecordColumn(recordNodeId, "SalesTaxRateNodeId");
        }

        public IEnumerable<int> GetBankAccountRecordIds(int? bankRecordNodeId)
        {
            return RecordsWhere("BankNodeId", bankRecordNodeId);
        }

        public IEnumerable<int> GetRecordNodeIdsByCurrency(IDbNode node)
        {
            return RecordsWhere("CurrencyNodeId", node.Id);
        }

        public IEnumerable<int> GetRecordNodeIdsBySalesTax(IDbNode node)
        {
            return RecordsWhere("SalesTaxRateNodeId", node.Id);
        }

        public IEnumerable<int> GetRecordNodeIdsByPensionScheme(IDbNode node)
        {
            // Reads Employee rather than Record, returning each distinct non-null RecordNodeId
            // that uses the pension scheme.
            return Column<int>("SELECT DISTINCT \"RecordNodeId\" FROM \"Employee\" WHERE \"PensionSchemeNodeId\" = @p0 AND \"RecordNodeId\" IS NOT NULL ORDER BY \"RecordNodeId\"", node.Id);
        }

        private IEnumerable<string> RecordCodes(string column, int? forecastNodeId)
        {
            // Distinct non-null codes of the forecast's records, sorted by the code itself.
            return Column<string>("SELECT DISTINCT " + Quote(column) + " FROM \"Record\" WHERE \"ForecastNodeId\" = @p0 AND " + Quote(column) + " IS NOT NULL ORDER BY 1", forecastNodeId);
        }

        public IEnumerable<string> GetAllRecordCode02(int? NodeId)
        {
            return RecordCodes("RecordCode02", NodeId);
        }

        public IEnumerable<string> GetAllRecordCode03(int? NodeId)
        {
            return RecordCodes("RecordCode03", NodeId);
        }

        public NodeType GetDerivationType(int? recordNodeId, NodeType budgetDataType)
        {
            int? type = ToInt(Scalar("SELECT b.\"DerivationType\" FROM \"BudgetResult\" r JOIN \"BudgetData\" b ON b.\"NodeId\" = r.\"BudgetDataNodeId\""
                + " WHERE r.\"RecordNodeId\" = @p0 AND r.\"BudgetDataType\" = @p1 LIMIT 1", recordNodeId, budgetDataType));
            // No match, or a NULL type, gives (NodeType)0, which is no named member.
            return (NodeType)(type ?? 0);
        }

        public int? GetResultNodeIdByBudgetDataType(int? recordNodeId, NodeType budgetType, NodeType BudgetDataType)
        {
            return ToInt(Scalar("SELECT r.\"NodeId\" FROM \"BudgetResult\" r WHERE r.\"RecordNodeId\" = @p0 AND r.\"BudgetType\" = @p1 AND r.\"BudgetDataType\" = @p2 LIMIT 1",
                recordNodeId, budgetType, BudgetDataType));
        }

        public int? GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(int? recordNodeId, NodeType budgetType, NodeType BudgetDataType, string currencyTLA)
        {
            // currencyTLA is compared with the Name of the currency node.
            return ToInt(Scalar("SELECT r.\"NodeId\" FROM \"BudgetResult\" r JOIN \"Node\" c ON c.\"Id\" = r.\"CurrencyNodeId\""
                + " WHERE r.\"RecordNodeId\" = @p0 AND r.\"BudgetType\" = @p1 AND r.\"BudgetDataType\" = @p2 AND c.\"Name\" = @p3 LIMIT 1",
                recordNodeId, budgetType, BudgetDataType, currencyTLA));
        }

        // The conditions of the sums, each only when its filter is given; args gets their values.
        private static string SumFilter(List<object> args, int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, NodeType[] dataTypes)
        {
            // Each condition takes the next parameter number from args.Count, so values already in
            // args, such as GetSumOfDataType's bounds at @p0 and @p1, keep their numbers. For
            // example, args {0, 11} plus a currency gives AND "CurrencyNodeId" = @p2.
            // parentNodeIds matches either the section or the record. A sign of 1 or -1 keeps only
            // positive or only negative values; any other value keeps all.
            StringBuilder where = new StringBuilder();
            void Add(string condition, object value)
            {
                where.Append(" AND ").Append(string.Format(condition, "@p" + args.Count));
                args.Add(value);
            }
            if (parentNodeIds != null && parentNodeIds.Any(id => id.HasValue))
                Add("(\"SectionNodeId\" = ANY({0}) OR \"RecordNodeId\" = ANY({0}))", parentNodeIds);
            if (currencyNodeId.HasValue)
                Add("\"CurrencyNodeId\" = {0}", currencyNodeId);
            if (bankNodeId.HasValue)
                Add("\"BankNodeId\" = {0}", bankNodeId);
            if (budgetNodeId.HasValue)
                Add("\"BudgetNodeId\" = {0}", budgetNodeId);
            if (dataTypes != null && dataTypes.Length > 0)
                Add("\"BudgetDataType\" = ANY({0})", dataTypes);
            if (sign == 1)
                where.Append(" AND \"Value\" > 0");
            else if (sign == -1)
                where.Append(" AND \"Value\" < 0");
            return where.ToString();
        }

        private static string ValueSource(bool consolidated)
        {
            // Consolidated sums read the stored ConsolidationValueList; the others read the live
            // view.
            return consolidated ? "\"ConsolidationValueList\"" : "\"vBudgetResultWithData\"";
        }

        public object[][] GetSumOfDataType(bool consolidated, int startIndex, int endIndex, int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, params NodeType[] dataTypes)
        {
            List<object> args = new List<object> { startIndex, endIndex };
            string filter = SumFilter(args, parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes);
            object sum = Scalar("SELECT SUM(\"Value\") FROM " + ValueSource(consolidated) + " WHERE \"Index\" BETWEEN @p0 AND @p1" + filter, args.ToArray());
            // Returns a 1x1 array; SUM over no rows is NULL, which is returned as DBNull.
            return new[] { new[] { sum ?? DBNull.Value } };
        }

        // One sum a period, from index 0 to the last index that has a matching value.
        private object[] PeriodSums(bool consolidated, string filter, List<object> args)
        {
            // Index >= 0 leaves out the opening. For example, sums only at indexes 0 and 2 give
            // [s0, 0, s2], and no rows give an empty array.
            DataTable sums = Table("SELECT \"Index\", SUM(\"Value\") FROM " + ValueSource(consolidated) + " WHERE \"Index\" >= 0" + filter + " GROUP BY \"Index\"", args.ToArray());
            Dictionary<int, decimal> byIndex = sums.Rows.Cast<DataRow>().ToDictionary(row => (int)row[0], row => (decimal)row[1]);
            int count = byIndex.Count == 0 ? 0 : byIndex.Keys.Max() + 1;
            return Enumerable.Range(0, count).Select(index => (object)(byIndex.TryGetValue(index, out decimal sum) ? sum : 0m)).ToArray();
        }

        public object[] GetAllPeriodSumOfDataType(int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, string excludedRecordIDs = null, params NodeType[] dataTypes)
        {
            List<object> args = new List<object>();
            string filter = SumFilter(args, parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes);
            // excludedRecordIDs is a comma list such as "1005, 1007". Empty entries are skipped,
            // and an entry that is not a number makes int.Parse throw FormatException.
            int[] excluded = (excludedRecordIDs ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(id => int.Parse(id.Trim(), CultureInfo.InvariantCulture)).ToArray();
            if (excluded.Length > 0)
            {
                filter += " AND \"RecordNodeId\" <> ALL(@p" + args.Count + ")";
                args.Add(excluded);
            }
            return PeriodSums(false, filter, args);
        }

        public object[] GetAllConsolidationPeriodSumOfDataType(int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, params NodeType[] dataTypes)
        {
            List<object> args = new List<object>();
            return PeriodSums(true, SumFilter(args, parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes), args);
        }

        #endregion

        #region Lists

        private const string ForecastListQuery = "SELECT n.\"Name\", f.* FROM \"Forecast\" f JOIN \"Node\" n ON n.\"Id\" = f.\"NodeId\"";
        private const string OwnedByUser = "f.\"Owner\" = (SELECT u.\"Guid\" FROM \"User\" u WHERE u.\"NodeId\" = @p0 LIMIT 1)";

        /// <summary>
        /// With a user, the list also includes forecasts whose UserGroup is a group the user
        /// belongs to, found through UserMembership.
        /// </summary>
        public DataView GetForecastList(int? userNodeId)
        {
            // A null user lists every forecast.
            return userNodeId.HasValue
                ? View(ForecastListQuery + " WHERE " + OwnedByUser + " OR f.\"UserGroup\" IN (SELECT g.\"Guid\" FROM \"UserGroup\" g"
                    + " JOIN \"UserMembership\" m ON m.\"UserGroupNodeId\" = g.\"NodeId\" WHERE m.\"UserNodeId\" = @p0) ORDER BY n.\"Name\"", userNodeId)
                : View(ForecastListQuery + " ORDER BY n.\"Name\"");
        }

        public DataView GetExportForecastList(int? userNodeId)
        {
            // With a user, only forecasts that user owns are listed, not those shared through
            // groups.
            return userNodeId.HasValue
                ? View(ForecastListQuery + " WHERE " + OwnedByUser + " ORDER BY n.\"Name\"", userNodeId)
                : View(ForecastListQuery + " ORDER BY n.\"Name\"");
        }

        public DataView GetRecordList(int? forecastNodeId)
        {
            return View("SELECT r.\"NodeId\", n.\"Name\", r.\"SectionNodeId\", s.\"Name\" AS \"SectionName\" FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\""
                + " LEFT JOIN \"Node\" s ON s.\"Id\" = r.\"SectionNodeId\" WHERE r.\"ForecastNodeId\" = @p0 ORDER BY n.\"OrderIndex\", n.\"Name\"", forecastNodeId);
        }

        public DataView GetRecordDetailList(int? forecastNodeId)
        {
            return View("SELECT n.\"Name\", r.*, s.\"Name\" AS \"SectionName\", c.\"Name\" AS \"CurrencyName\", b.\"Name\" AS \"BankName\""
                + " FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\" LEFT JOIN \"Node\" s ON s.\"Id\" = r.\"SectionNodeId\""
                + " LEFT JOIN \"Node\" c ON c.\"Id\" = r.\"CurrencyNodeId\" LEFT JOIN \"Node\" b ON b.\"Id\" = r.\"BankNodeId\""
                + " WHERE r.\"ForecastNodeId\" = @p0 ORDER BY n.\"OrderIndex\", n.\"Name\"", forecastNodeId);
        }

        public DataView GetDataList(int? forecastNodeId)
        {
            return View("SELECT d.\"NodeId\", n.\"Name\", d.\"RecordNodeId\", rn.\"Name\" AS \"RecordName\", d.\"SectionNodeId\", d.\"DerivationType\", d.\"DerivationSubType\""
                + " FROM \"BudgetData\" d JOIN \"Node\" n ON n.\"Id\" = d.\"NodeId\" LEFT JOIN \"Node\" rn ON rn.\"Id\" = d.\"RecordNodeId\""
                + " WHERE d.\"ForecastNodeId\" = @p0 ORDER BY rn.\"Name\", n.\"Name\"", forecastNodeId);
        }

        #endregion

        #region Consolidation and export

        /// <summary>
        /// The ids of the forecasts that feed a consolidation, used as an IN list.
        /// </summary>
        private const string SourceForecasts = "SELECT \"ForecastNodeId\" FROM \"stp_ConsolidationTree\"(@p0)";

        public DataView GetConsolidationTree(int? consolidationNodeId, int consolidationType)
        {
            // consolidationType does not change which forecasts feed the consolidation, so it is not read.
            return View("SELECT t.\"ForecastNodeId\", t.\"ParentForecastNodeId\", t.\"Level\", n.\"Name\", t.\"Factor\""
                + " FROM \"stp_ConsolidationTree\"(@p0) t JOIN \"Node\" n ON n.\"Id\" = t.\"ForecastNodeId\" ORDER BY t.\"SortPath\"", consolidationNodeId);
        }

        public DataView GetAllDecendantForecastNodeIds(int? consolidationNodeId)
        {
            return View("SELECT DISTINCT \"ForecastNodeId\" FROM \"stp_ConsolidationTree\"(@p0) ORDER BY 1", consolidationNodeId);
        }

        public DataView GetForecastTreeByName(int? consolidationNodeId)
        {
            return View("SELECT n.\"Name\", COUNT(*) AS \"RecordCount\" FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\""
                + " WHERE r.\"ForecastNodeId\" IN (" + SourceForecasts + ") GROUP BY n.\"Name\" ORDER BY n.\"Name\"", consolidationNodeId);
        }

        /// <summary>
        /// One row per GL code, carrying the alphabetically first record name and the count;
        /// records without a code share a NULL group.
        /// </summary>
        public DataView GetForecastTreeByGLCode(int? consolidationNodeId)
        {
            return View("SELECT r.\"FullGLCode\", MIN(n.\"Name\") AS \"Name\", COUNT(*) AS \"RecordCount\" FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\""
                + " WHERE r.\"ForecastNodeId\" IN (" + SourceForecasts + ") GROUP BY r.\"FullGLCode\" ORDER BY r.\"FullGLCode\"", consolidationNodeId);
        }

        private static readonly string[] ConsolidatedKeys = { "RecordNodeId", "CurrencyNodeId", "BudgetNodeId", "BudgetDataType", "Index" };

        /// <summary>
        /// Null ids are stored as 0, since a NULL key never matches "=" and every write would add a
        /// row; GetConsolidatedResult maps nulls to 0 the same way.
        /// </summary>
        public void SetConsolidatedResult(int? recordNodeId, int? currencyNodeId, int? budgetNodeId, NodeType budgetDataType, int index, decimal value)
        {
            NonQuery(ReplaceValueCommand("ConsolidationValueList", ConsolidatedKeys, new[] { "@p0", "@p1", "@p2", "@p3", "@p4" }, "@p5"),
                recordNodeId ?? 0, currencyNodeId ?? 0, budgetNodeId ?? 0, budgetDataType, index, value);
        }

        public decimal GetConsolidatedResult(int? recordNodeId, int? currencyNodeId, int? budgetNodeId, NodeType budgetDataType, int index)
        {
            object value = Scalar("SELECT \"Value\" FROM \"ConsolidationValueList\" WHERE \"RecordNodeId\" = @p0 AND \"CurrencyNodeId\" = @p1"
                + " AND \"BudgetNodeId\" = @p2 AND \"BudgetDataType\" = @p3 AND \"Index\" = @p4 LIMIT 1", recordNodeId ?? 0, currencyNodeId ?? 0, budgetNodeId ?? 0, budgetDataType, index);
            return value == null ? 0 : (decimal)value;
        }

        /// <summary>
        /// Recalculates only when forced or when the consolidation has no rows yet; otherwise the
        /// stored rows are returned as they are. The rebuild replaces all of the consolidation's
        /// rows, stores missing ids as 0 like SetConsolidatedResult, and groups by every key column
        /// so each combination sums once.
        /// </summary>
        public DataView GetConsolidatedValues(int? consolidationNodeId, bool forceCalculation, int GetConsolidatedValues)
        {
            // The third argument, named like the method, says nothing of its use, so it is not read.
            if (forceCalculation || !(bool)Scalar("SELECT EXISTS (SELECT 1 FROM \"ConsolidationValueList\" WHERE \"ConsolidationNodeId\" = @p0)", consolidationNodeId))
            {
                // Each source's values count once a path from the consolidation, times the path's
                // factor: -1 where NegateData, and each Multiplier.
                NonQuery("DELETE FROM \"ConsolidationValueList\" WHERE \"ConsolidationNodeId\" = @p0;"
                    + "WITH t AS (SELECT * FROM \"stp_ConsolidationTree\"(@p0)),"
                    + " paths AS (SELECT p.* FROM (SELECT DISTINCT \"ForecastNodeId\" FROM t) f CROSS JOIN LATERAL \"stp_LoadTree\"(f.\"ForecastNodeId\") p)"
                    + " INSERT INTO \"ConsolidationValueList\" (\"NodeId\", \"ConsolidationNodeId\", \"SectionNodeId\", \"RecordNodeId\", \"BudgetDataNodeId\", \"BankNodeId\","
                    + " \"BudgetNodeId\", \"CurrencyNodeId\", \"NodePathByName\", \"BudgetType\", \"BudgetDataType\", \"Currency\", \"Index\", \"Value\")"
                    + " SELECT @p0, @p0, COALESCE(v.\"SectionNodeId\", 0), COALESCE(v.\"RecordNodeId\", 0), COALESCE(v.\"BudgetDataNodeId\", 0), COALESCE(v.\"BankNodeId\", 0),"
                    + " COALESCE(v.\"BudgetNodeId\", 0), COALESCE(v.\"CurrencyNodeId\", 0), p.\"NamePath\", v.\"BudgetType\", v.\"BudgetDataType\", c.\"Name\", v.\"Index\", SUM(v.\"Value\" * t.\"Factor\")"
                    + " FROM t JOIN \"vBudgetResultWithData\" v ON v.\"ForecastNodeId\" = t.\"ForecastNodeId\""
                    + " LEFT JOIN paths p ON p.\"NodeId\" = v.\"RecordNodeId\" LEFT JOIN \"Node\" c ON c.\"Id\" = v.\"CurrencyNodeId\""
                    + " GROUP BY v.\"SectionNodeId\", v.\"RecordNodeId\", v.\"BudgetDataNodeId\", v.\"BankNodeId\", v.\"BudgetNodeId\", v.\"CurrencyNodeId\","
                    + " p.\"NamePath\", v.\"BudgetType\", v.\"BudgetDataType\", c.\"Name\", v.\"Index\";", consolidationNodeId);
            }
            // Keeps each record's rows together by name path, then data type and period.
            return View("SELECT * FROM \"ConsolidationValueList\" WHERE \"ConsolidationNodeId\" = @p0 ORDER BY \"NodePathByName\", \"BudgetDataType\", \"Index\"", consolidationNodeId);
        }

        #endregion

        #region Accounting integration

        public void CreateXeroTokenTable()
        {
            // IF NOT EXISTS makes repeated calls harmless.
            NonQuery("CREATE TABLE IF NOT EXISTS \"XeroToken\" (\"UserID\" text, \"TenantId\" text, \"ForecastNodeID\" integer, \"Token\" text)");
        }

        public bool TokenTableExists()
        {
            // to_regclass with the quoted name keeps the capitals and returns NULL, not an error,
            // when the table is missing.
            return (bool)Scalar("SELECT to_regclass('\"XeroToken\"') IS NOT NULL");
        }

        public bool XeroDBDetailsExecution(string query, string userID, string tenantId, int forecastNodeID)
        {
            return Run(query, command =>
            {
                command.Parameters.AddWithValue("UserID", (object)userID ?? DBNull.Value);
                command.Parameters.AddWithValue("TenantId", (object)tenantId ?? DBNull.Value);
                command.Parameters.AddWithValue("ForecastNodeID", forecastNodeID);
                return command.ExecuteNonQuery() > 0;
            });
        }

        public DataTable LoadSubAccounts(int? forecastNodeId)
        {
            return Table("SELECT * FROM \"IntegrationSubAccounts\" WHERE \"ForecastNodeId\" = @p0 ORDER BY \"Id\"", forecastNodeId);
        }

        /// <summary>
        /// A null SegmentID returns every segment of the forecast.
        /// </summary>
        public DataTable LoadSegments(int? forecastNodeId, int? SegmentID)
        {
            return SegmentID.HasValue
                ? Table("SELECT * FROM \"IntegrationSegments\" WHERE \"ForecastNodeId\" = @p0 AND \"SegmentID\" = @p1 ORDER BY \"Id\"", forecastNodeId, SegmentID)
                : Table("SELECT * FROM \"IntegrationSegments\" WHERE \"ForecastNodeId\" = @p0 ORDER BY \"Id\"", forecastNodeId);
        }

        public int GetSelectedSegments(int? forecastNodeId)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"IntegrationSegments\" WHERE \"ForecastNodeId\" = @p0 AND \"IsSelected\"", forecastNodeId));
        }

        public void UpdateSegmentSelection(int forecastNodeID, string SegementID, bool IsSelected)
        {
            // SegementID arrives as text and is cast to integer on the server, so text that is not
            // a number fails there.
            NonQuery("UPDATE \"IntegrationSegments\" SET \"IsSelected\" = @p2 WHERE \"ForecastNodeId\" = @p0 AND \"SegmentID\" = CAST(@p1 AS integer)", forecastNodeID, SegementID, IsSelected);
        }

        public DataSet GetIntegrationMapping(int ForecastNodeID)
        {
            // Two statements in one command yield two result tables; the second holds the GL rows
            // that belong to the forecast's integration mappings.
            DataSet mapping = Fill("SELECT * FROM \"IntegrationMapping\" WHERE \"ForecastNodeId\" = @p0 ORDER BY \"Id\";"
                + "SELECT g.* FROM \"GLAccountSectionMapping\" g JOIN \"IntegrationMapping\" m ON m.\"Id\" = g.\"IntegrationMappingId\""
                + " WHERE m.\"ForecastNodeId\" = @p0 ORDER BY g.\"Id\";", ForecastNodeID);
            // The tables are named so callers can find them by name instead of position.
            mapping.Tables[0].TableName = "IntegrationMapping";
            mapping.Tables[1].TableName = "GLAccountSectionMapping";
            return mapping;
        }

        public void ExecuteDuplicateDelete(int forecastNodeId)
        {
            // For each mapping and GL account code, only the row with the lowest Id is kept; later
            // duplicates within the forecast are deleted.
            NonQuery("DELETE FROM \"GLAccountSectionMapping\" g USING \"IntegrationMapping\" m WHERE m.\"Id\" = g.\"IntegrationMappingId\" AND m.\"ForecastNodeId\" = @p0"
                + " AND EXISTS (SELECT 1 FROM \"GLAccountSectionMapping\" e WHERE e.\"IntegrationMappingId\" = g.\"IntegrationMappingId\""
                + " AND e.\"GLAccountCode\" = g.\"GLAccountCode\" AND e.\"Id\" < g.\"Id\")", forecastNodeId);
        }

        public void AddThirdPartyViews()
        {
            NonQuery(Resources.vAllReportIntegrationView);
        }

        public void RemoveThirdPartyViews()
        {
            NonQuery("DROP VIEW IF EXISTS \"vAllReportIntegrationView\"");
        }

        public DataView GetAllRecordWithExternalCodes()
        {
            // Selects records with any non-empty integration code; COALESCE treats NULL as empty.
            return View("SELECT n.\"Name\", r.* FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\""
                + " WHERE COALESCE(r.\"IntegrationGlCodeId\", '') <> '' OR COALESCE(r.\"IntegrationOtherGlCodes\", '') <> ''"
                + " OR COALESCE(r.\"IntegrationPLGlCodes\", '') <> '' OR COALESCE(r.\"IntegrationIntGlCodes\", '') <> '' ORDER BY n.\"Name\"");
        }

        public DataView GetAllRecordsForPronto()
        {
            // Years 1 to 7 of the forecast, each the sum of its 12 indexes over the record's results.
            string years = string.Concat(Enumerable.Range(0, 7).Select(year =>
                ", COALESCE(SUM(v.\"Value\") FILTER (WHERE v.\"Index\" BETWEEN " + (year * 12) + " AND " + (year * 12 + 11) + "), 0) AS \"Year" + (year + 1) + "\""));
            // The LEFT JOIN keeps records with no results, and they get 0 in every year. For
            // example, Year2 is the sum of indexes 12 to 23.
            return View("SELECT r.\"NodeId\", n.\"Name\", r.\"FullGLCode\"" + years + " FROM \"Record\" r JOIN \"Node\" n ON n.\"Id\" = r.\"NodeId\""
                + " LEFT JOIN \"vBudgetResultWithData\" v ON v.\"RecordNodeId\" = r.\"NodeId\" GROUP BY r.\"NodeId\", n.\"Name\", r.\"FullGLCode\" ORDER BY n.\"Name\"");
        }

        #endregion
    }
}
