/*
 * Static front over a single IDalriliaDb back end: Init(Type) records which implementation to
 * create, Init(DatabaseDetails, bool) builds an instance with connection details, and the
 * parameterless Init checks permissions and upgrades the schema when the stored version is older
 * than this library's product version. Setup failures are kept in ConnectionException rather than
 * thrown, so callers read IsValid afterwards. Most other members forward to the back end, some
 * first turning an IDbTable type or object into a table name and column list by reflection over
 * its IDbTable_ interfaces. Period values pass through ValueCache, keyed by node id and index,
 * which is filled in blocks of twelve and written through on change; localized labels use a
 * similar write-through cache.
 */
using Dalrilia.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;


namespace Dalrilia.DataAccessLayer
{
    public static class DalriliaDb
    {
        /// <summary>
        /// The one back-end instance every forwarding member uses; it stays null until an Init
        /// overload creates it, so calling those members earlier throws NullReferenceException.
        /// </summary>
        private static IDalriliaDb Database;

        /// <summary>
        /// Read from the file version info of the assembly holding this class; IsUpgradeNeeded
        /// compares it with the version stored in the database, and Upgrade writes it there as its
        /// last step.
        /// </summary>
        public static readonly string ProgramVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        public static readonly string MinVersionCanImport = "3.0.82";

        /// <summary>
        /// Keyed by (node id, period index). Reads need no lock, while GetAllValues and SetValue
        /// both lock on this same object so their read-then-write sequences don't interleave.
        /// </summary>
        public static readonly ConcurrentDictionary<Tuple<int?, int>, decimal> ValueCache = new ConcurrentDictionary<Tuple<int?, int>, decimal>();
        /// <summary>
        /// Keyed by (object, locale). Tuple equality uses each component's Equals, so two objects
        /// share an entry only if their own Equals says they match.
        /// </summary>
        private static readonly Dictionary<Tuple<object, string>, string> LocalizedLabelCache = new Dictionary<Tuple<object, string>, string>();
        private static readonly Dictionary<Tuple<int?, int>, string> LabelCache = new Dictionary<Tuple<int?, int>, string>();

        /// <summary>
        /// False before a back end with details exists and whenever an Init overload has recorded
        /// an exception.
        /// </summary>
        public static bool IsValid { get { return DatabaseDetails != null && ConnectionException == null; } }

        /// <summary>
        /// Set only by Init(Type) when the type implements IDalriliaDb; Init(DatabaseDetails, bool)
        /// creates its instance from it.
        /// </summary>
        public static Type DatabaseType { get; private set; }

        public static Exception ConnectionException { get; private set; }

        public static DatabaseDetails DatabaseDetails
        {
            // Null-conditional, so it returns null instead of throwing before any back end has
            // been created.
            get { return Database?.DatabaseDetails; }
        }

        public static int IdentitySeed { get { return Database.IdentitySeed; } }

        public static void ReindexDB()
        {
            Database.ReindexDB();
        }

        /// <summary>
        /// Needs DatabaseType from an earlier successful Init(Type); with none set,
        /// Activator.CreateInstance receives null and throws. A failure in CreateDatabase here
        /// propagates to the caller, while failures in the later checks land in
        /// ConnectionException.
        /// </summary>
        public static void Init(DatabaseDetails databaseDetails, bool createDatabase)
        {
            // Cleared first so an error left by a previous attempt doesn't make IsValid false for
            // this one.
            ConnectionException = null;
            Database = (IDalriliaDb)Activator.CreateInstance(DatabaseType);
            Database.DatabaseDetails = databaseDetails;
            if (createDatabase)
            {
                CreateDatabase();
            }
            // Runs the permission and upgrade checks against the new instance; their errors are
            // stored, not thrown.
            Init();
        }

        /// <summary>
        /// Registers the back-end implementation and builds an instance with empty details. A type
        /// that doesn't implement IDalriliaDb is reported through ConnectionException, and the
        /// previous DatabaseType and instance stay in place.
        /// </summary>
        public static void Init(Type type)
        {
            ConnectionException = null;
            if (!(typeof(IDalriliaDb).IsAssignableFrom(type)))
            {
                ConnectionException = new InvalidOperationException("Unsupported database type");
                return;
            }
            DatabaseType = type;
            Database = (IDalriliaDb)Activator.CreateInstance(DatabaseType);
            DatabaseDetails databaseDetails = new DatabaseDetails();
            Database.DatabaseDetails = databaseDetails;
            try
            {
                CreateDatabase();
            }
            catch
            {
                // this is okay, if this fails the connection method has not been used to connect to the database
            }
        }

        public static void CreateXeroTokenTable()
        {
            Database.CreateXeroTokenTable();
        }

        public static bool TokenTableExists()
        {
            return Database.TokenTableExists();
        }

        public static void AddThirdPartyViews()
        {
            Database.AddThirdPartyViews();
        }

        public static void RemoveThirdPartyViews()
        {
            Database.RemoveThirdPartyViews();
        }

        /// <summary>
        /// Expects Database to have been set by another Init overload. General permission is
        /// checked first, then the version, and only when an upgrade is due the upgrade permission,
        /// so opening a database that is already current needs no upgrade rights.
        /// </summary>
        public static void Init()
        {
            try
            {
                if (!HasEnoughGeneralPermission()) { throw new NotEnoughPermissionException(DatabaseDetails, null); };

                if (IsUpgradeNeeded())
                {
                    if (!HasEnoughPermissionForUpgrade()) { throw new NotEnoughPermissionException(DatabaseDetails, null); }
                    // Tables are created or brought up to date before Upgrade rebuilds its two
                    // type tables, reloads views and stored procedures and stamps the version.
                    InitialiseTables();
                    Upgrade();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including NewerDatabaseException and the permission exceptions,
                // is stored instead of thrown; IsValid turns false and the cause is read from
                // here.
                ConnectionException = ex;
                return;
            }
        }

        /// <summary>
        /// One InitTable call per table interface, in this fixed sequence; a table interface not
        /// listed here is not created or updated by the upgrade path.
        /// </summary>
        private static void InitialiseTables()
        {
            InitTable(typeof(IDbTable_Node));
            InitTable(typeof(IDbTable_ReferenceNode));
            InitTable(typeof(IDbTable_ValueList));
            InitTable(typeof(IDbTable_Forecast));
            InitTable(typeof(IDbTable_Section));
            InitTable(typeof(IDbTable_Folder));
            InitTable(typeof(IDbTable_Department));
            InitTable(typeof(IDbTable_Record));
            InitTable(typeof(IDbTable_Option));
            InitTable(typeof(IDbTable_HotLinkDetails));
            InitTable(typeof(IDbTable_LoanDetails));
            InitTable(typeof(IDbTable_AssetSoldDetails));
            InitTable(typeof(IDbTable_FormulaOperand));
            InitTable(typeof(IDbTable_FormulaDetails));
            InitTable(typeof(IDbTable_Employee));
            InitTable(typeof(IDbTable_Budget));
            InitTable(typeof(IDbTable_BudgetData));
            InitTable(typeof(IDbTable_BudgetResult));
            InitTable(typeof(IDbTable_Derivation));
            InitTable(typeof(IDbTable_InputData));
            InitTable(typeof(IDbTable_EntityCollection));
            InitTable(typeof(IDbTable_ForecastSettings));
            InitTable(typeof(IDbTable_ConsolidationOptions));
            InitTable(typeof(IDbTable_Report));
            InitTable(typeof(IDbTable_WhatIf));
            InitTable(typeof(IDbTable_Period));
            InitTable(typeof(IDbTable_Region));
            InitTable(typeof(IDbTable_User));
            InitTable(typeof(IDbTable_UserGroup));
            InitTable(typeof(IDbTable_UserMembership));
            InitTable(typeof(IDbTable_ForecastConversion));
            InitTable(typeof(IDbTable_ConsolidationValueList));
            InitTable(typeof(IDbTable_ForecastIntegrationSettings));
            InitTable(typeof(IDbTable_IntegrationMapping));
            InitTable(typeof(IDbTable_GLAccountSectionMapping));
            InitTable(typeof(IDbTable_GoodwillParameter));
        }

        /// <summary>
        /// The Type overloads map an IDbTable_ interface to its table name through
        /// GetTableName(Type), so IDbTable_Node becomes Node; the string overloads pass the name
        /// through. The params and IEnumerable forms differ only in how values are passed.
        /// </summary>
        public static int? Insert(Type type, IEnumerable<string> columns, params object[] values)
        {
            return Database.Insert(GetTableName(type), columns, values);
        }

        public static int? Insert(string table, IEnumerable<string> columns, params object[] values)
        {
            return Database.Insert(table, columns, values);
        }

        /// <summary>
        /// Same table-name mapping as Insert, routed to the back end's import insert.
        /// </summary>
        public static int? InsertFromImport(Type type, IEnumerable<string> columns, params object[] values)
        {
            return Database.InsertFromImport(GetTableName(type), columns, values);
        }

        public static int? InsertFromImport(string table, IEnumerable<string> columns, params object[] values)
        {
            return Database.InsertFromImport(table, columns, values);
        }

        public static IEnumerable<string> GetAllRecordCode02(int? NodeId)
        {
            return Database.GetAllRecordCode02(NodeId);
        }

        public static IEnumerable<string> GetAllRecordCode03(int? NodeId)
        {
            return Database.GetAllRecordCode03(NodeId);
        }

        public static int? Insert(Type type, IEnumerable<string> columns, IEnumerable<object> values)
        {
            return Database.Insert(GetTableName(type), columns, values);
        }

        public static int? Insert(string table, IEnumerable<string> columns, IEnumerable<object> values)
        {
            return Database.Insert(table, columns, values);
        }

        /// <summary>
        /// Writes every mapped column of the entity in one call, and returns false without writing
        /// while IsLoading is set. Columns and values come from the same GetProperties walk and are
        /// paired by position.
        /// </summary>
        public static bool Save<T>(T entity) where T : IDbEntity
        {
            if (entity.IsLoading) { return false;}
            return Database.Save(entity, GetColumns(entity), GetValues(entity));
        }

        /// <summary>
        /// Saves one property named by a lambda such as () =&gt; this.Amount: the member name
        /// becomes the column, and compiling and invoking the lambda gives the value. The body must
        /// be a member access or the cast throws InvalidCastException. forceSaving lets the write
        /// go ahead while the entity is loading; a null entity returns false.
        /// </summary>
        public static bool Save<T>(Expression<Func<T>> propertyExpression, bool forceSaving = false)
        {
            MemberExpression me = (MemberExpression)propertyExpression.Body;
            IDbEntity entity = GetEntity(me);
            if (entity == null || (entity.IsLoading && !forceSaving)) { return false; }
            string column = me.Member.Name;
            // A new delegate is compiled on each call, and the value is read at the moment of
            // saving.
            T value = propertyExpression.Compile()();

            return Database.Save(entity, new[] { column }, new object[] { value });
        }

        /// <summary>
        /// Loads all mapped columns for the given node id; the params overload instead uses
        /// entity.NodeId and only the columns named.
        /// </summary>
        public static bool Load<T>(T entity, int? nodeId) where T : IDbEntity
        {
            return Load(entity, nodeId, GetColumns(entity));
        }

        public static bool Load<T>(T entity, int? nodeId, IEnumerable<string> columns) where T : IDbEntity
        {
            return Database.Load(entity, nodeId, columns);
        }

        public static bool Load<T>(T entity, params string[] columns) where T : IDbEntity
        {
            return Database.Load(entity, entity.NodeId, columns);
        }

        public static DataTable LoadChildren(int? id, bool forConsolidation = false)
        {
            return Database.LoadChildren(id);
        }

        public static DataTable LoadTree(int? id)
        {
            return Database.LoadTree(id);
        }

        /// <summary>
        /// Both take a Type and leave table naming to the back end; Upgrade passes enum types here
        /// as well as table interfaces.
        /// </summary>
        internal static void DropTable(Type type)
        {
            Database.DropTable(type);
        }

        internal static void InitTable(Type type)
        {
            Database.InitTable(type);
        }

        /// <summary>
        /// A null node id returns defaultValue without touching the cache or database. defaultValue
        /// is also cached for every index in a loaded block that has no row, and that cached number
        /// is returned on later calls whatever default they pass.
        /// </summary>
        public static decimal GetValue(int? nodeId, int index, decimal defaultValue = 0)
        {
            // Null node ID
            if (!nodeId.HasValue) { return defaultValue; }
            
            Tuple<int?, int> key = Tuple.Create<int?, int>(nodeId, index);
            // On a miss, indexes from -1 up are loaded as a block of twelve. Index 5 loads -1 to
            // 11; index 30 loads 24 to 35, since 30 / 12 * 12 = 24 and (30 / 12 + 1) * 12 - 1 =
            // 35. Index -1 also gets the -1 to 11 block because integer division truncates toward
            // zero. Indexes below -1 skip the block load and are read singly through TryAdd.
            if (!ValueCache.ContainsKey(key))
            {
                // Negative index is used for input data value list hence load the value straight away
                if (index >= -1)
                {
                    // If the index is less than 12, reload the first 12 indexes (-1 to 11), otherwise reload all the indexes from 12n
                    GetAllValues(nodeId, index < 12 ? -1 : index / 12 * 12, (index / 12 + 1) * 12 - 1, defaultValue);
                }
                // It is possible that values have not been saved yet so all indexes not in the database will be missing,
                // hence we need to check again if the value is in the cache or not

                if (!ValueCache.ContainsKey(key))
                {
                    // Try to get the value 
                    ValueCache.TryAdd(key, Database.GetValue(nodeId, index, defaultValue));
                }
            }

            // Reloads the value if ClearValueCache removed the key in between.
            return ValueCache.GetOrAdd(key, k => Database.GetValue(nodeId, index, defaultValue));
        }

        /// <summary>
        /// Only builds the script from the back end; ValueCache is not updated here.
        /// </summary>
        public static string GetValueListUpdateScript(int? nodeId, int index, decimal value)
        {
            return Database.GetValueListUpdateScript(nodeId, index, value);
        }

        /// <summary>
        /// Reads one value straight from the back end, bypassing ValueCache, with defaultValue for
        /// a null node id.
        /// </summary>
        public static decimal GetSingleValue(int? nodeId, int index, decimal defaultValue = 0)
        {
            if (!nodeId.HasValue) { return defaultValue; }
            return Database.GetSingleValue(nodeId, index, defaultValue);
        }

        public static void GetAllValues(int? nodeId, int fromIndex, int toIndex, decimal defaultValue = 0)
        {
            // Every index in the range gets an entry, and any index missing from the results takes
            // defaultValue. The ConcurrentDictionary itself is used as the lock object, so this
            // block, with its database round trip, does not interleave with SetValue, which also
            // locks ValueCache.
            lock (ValueCache)
            {
                // Fetched once for the whole range; each index in the loop is then looked up in
                // this array.
                Tuple<int, decimal>[] results = Database.GetAllValues(nodeId, fromIndex, toIndex);
                for (int i = fromIndex; i <= toIndex; i++)
                {
                    Tuple<int?, int> key = Tuple.Create<int?, int>(nodeId, i);
                    // SingleOrDefault throws if the back end returns two rows for one index,
                    // leaving the earlier indexes of the range already cached.
                    Tuple<int, decimal> result = results.Where(r => r.Item1 == i).SingleOrDefault();
                    if (result == null)
                    {
                        ValueCache[key] = defaultValue;
                    }
                    else
                    {
                        ValueCache[key] = result.Item2;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the raw (index, value) rows without reading or filling ValueCache; indexes with
        /// no row are absent from the array.
        /// </summary>
        public static Tuple<int, decimal>[] GetAllValueListValues(int? nodeId, int fromIndex, int toIndex, decimal defaultValue = 0)
        {
            return Database.GetAllValues(nodeId, fromIndex, toIndex);
        }

        /// <summary>
        /// A null node id yields zero without a query.
        /// </summary>
        public static decimal GetBalance(int? nodeId, int index)
        {
            if (!nodeId.HasValue) { return decimal.Zero; }
            return Database.GetBalance(nodeId, index);
        }

        /// <summary>
        /// Sum over an inclusive index range as the difference of two balances: startIndex 3 and
        /// endIndex 5 give GetBalance(5) - GetBalance(2).
        /// </summary>
        public static decimal GetTotal(int? nodeId, int startIndex, int endIndex)
        {
            return GetBalance(nodeId, endIndex) - GetBalance(nodeId, startIndex - 1);
        }

        /// <summary>
        /// Cache hits skip the database. When the back end throws, the object's ToString() is
        /// returned and nothing is cached, so the next call queries again.
        /// </summary>
        public static string GetLocalizedLabel(object obj, string local)
        {
            // Periods are keyed by their text, so two period objects with the same ToString share
            // one cache entry.
            if (obj is IDbTable_Period)
                obj = obj.ToString();

            Tuple<object, string> key = Tuple.Create<object, string>(obj, local);
            if (LocalizedLabelCache.ContainsKey(key))
            {
                return LocalizedLabelCache[key];
            }
            else
            {
                try
                {
                    string label = Database.GetLocalizedLabel(obj, local);
                    LocalizedLabelCache[key] = label;
                    return label;
                }
                catch
                {
                    return obj.ToString();
                }
            }
        }

        public static void SetValue(int? nodeId, int index, decimal value)
        {
            Tuple<int?, int> key = Tuple.Create<int?, int>(nodeId, index);
            // The database is written only when the cached value differs, so a repeated identical
            // SetValue costs no round trip. A write made outside this method leaves the cache
            // stale until it is cleared.
            // Locked so that GetAllValues can't put back a value it read before this write.
            lock (ValueCache)
            {
                decimal cachedValue;
                // A missing key counts as a change, so the first SetValue for a key after a clear
                // writes to the database.
                if (ValueCache.TryGetValue(key, out cachedValue))
                {
                    if (value != cachedValue)
                    {
                        ValueCache[key] = value;
                        Database.SetValue(nodeId, index, value);
                    }
                }
                else
                {
                    ValueCache[key] = value;
                    Database.SetValue(nodeId, index, value);
                }
            }
        }

        /// <summary>
        /// Writes straight to the back end; an existing ValueCache entry for this key keeps its old
        /// value until ClearValueCache or ClearCache removes it.
        /// </summary>
        public static void SetSingleValue(int? nodeId, int index, decimal value)
        {
            Database.SetSingleValue(nodeId, index, value);
        }

        /// <summary>
        /// Runs a caller-built command; any cached values it changes stay in ValueCache until
        /// cleared.
        /// </summary>
        public static void SetValues(string command)
        {
            Database.SetValues(command);
        }

        /// <summary>
        /// Same write-only-on-change scheme as SetValue, but on LocalizedLabelCache, a plain
        /// Dictionary that is not locked.
        /// </summary>
        public static void SetLocalizedLabel(object obj, string local, string value)
        {
            Tuple<object, string> key = Tuple.Create<object, string>(obj, local);
            if (LocalizedLabelCache.ContainsKey(key))
            {
                if (value != LocalizedLabelCache[key])
                {
                    LocalizedLabelCache[key] = value;
                    Database.SetLocalizedLabel(obj, local, value);
                }
            }
            else
            {
                LocalizedLabelCache[key] = value;
                Database.SetLocalizedLabel(obj, local, value);
            }
        }

        public static bool DeleteTree(int? nodeId)
        {
            return Database.DeleteTree(nodeId);
        }

        public static bool IsReferenced(IDbNode node)
        {
            return Database.IsReferenced(node);
        }

        public static IEnumerable<int> GetReferenceNodeIds(IDbNode node)
        {
            return Database.GetReferenceNodeIds(node);
        }

        public static string CheckError()
        {
            return Database.CheckError();
        }

        /// <summary>
        /// Integer division by 10000 drops the low four digits, so a value of 20005 becomes 2; the
        /// name of the NodeType member with that value is returned, or its digits when no member
        /// has it.
        /// </summary>
        public static string GetTableName(NodeType nodeType)
        {
            return ((NodeType)((int)nodeType / 10000)).ToString();
        }

        // Get table name from the IDbTable derived type
        public static string GetTableName(Type type)
        {
            // Removes every occurrence of "IDbTable_" and cuts at the first backtick, so
            // IDbTable_Node gives Node and a generic name such as Foo`1 gives Foo.
            return type.Name
                .Replace(typeof(IDbTable).Name + "_", "")
                .Split(new char[] { '`' })[0];
        }

        // Get table name from the IDbTable derived object
        public static string GetTableName(IDbTable obj)
        {
            // Find the interface with IDbTable_.. name
            foreach (Type type in obj.GetType().GetInterfaces())
            {
                // Takes the first interface whose name starts with IDbTable and that derives from
                // IDbTable, skipping IDbTable and IDbEntity; GetInterfaces has no fixed order, so
                // an object implementing two such interfaces may map to either.
                if (!(typeof(IDbTable).IsEquivalentTo(type))
                    && !(typeof(IDbEntity).IsEquivalentTo(type))
                    && typeof(IDbTable).IsAssignableFrom(type)
                    && type.Name.StartsWith(typeof(IDbTable).Name))
                {
                    return GetTableName(type);
                }
            }


            // Null when the object implements no such interface.
            return null;
        }

        /// <summary>
        /// Type.GetProperties on an interface lists only the properties it declares, not those of
        /// interfaces it extends, so each qualifying interface is walked separately. For a class
        /// this covers all its IDbTable_ interfaces; when the type is itself such an interface, its
        /// bases come first and its own properties last. Evaluated lazily: reflection reruns each
        /// time the sequence is enumerated.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            // Scan for all interfaces that inherit IDbTable but not entity nor IDbTable itself
            foreach (Type t in type.GetInterfaces())
            {
                if (!(typeof(IDbTable).IsEquivalentTo(t))
                    && !(typeof(IDbEntity).IsEquivalentTo(t))
                    && typeof(IDbTable).IsAssignableFrom(t))
                {
                    foreach (PropertyInfo property in t.GetProperties())
                    {
                        yield return property;
                    }
                }
            }
            if (type.IsInterface
                && !(typeof(IDbTable).IsEquivalentTo(type))
                && !(typeof(IDbEntity).IsEquivalentTo(type))
                && typeof(IDbTable).IsAssignableFrom(type))
            {
                foreach (PropertyInfo property in type.GetProperties())
                {
                    yield return property;
                }
            }
        }

        // Get database field names from the IDbTable derived object
        public static IEnumerable<PropertyInfo> GetProperties(IDbTable obj)
        {
            return GetProperties(obj.GetType());
        }

        /// <summary>
        /// Builds the full name Namespace.IDbTable_&lt;table&gt; and looks it up in the assembly
        /// that declares IDbTable, so only table interfaces in that namespace and assembly resolve.
        /// </summary>
        public static IEnumerable<string> GetColumns(string table)
        {
            return GetColumns(typeof(IDbTable).Assembly.GetType(typeof(IDbTable).Namespace + "." + typeof(IDbTable).Name + "_" + table), true);
        }

        /// <summary>
        /// With isIDbTable false, every public property of the type itself is listed instead of
        /// only the IDbTable_ interface properties.
        /// </summary>
        public static IEnumerable<string> GetColumns(Type type, bool isIDbTable = true)
        {
            if (isIDbTable)
            {
                foreach (PropertyInfo property in GetProperties(type))
                {
                    yield return property.Name;
                }
            }
            else
            {
                foreach (PropertyInfo property in type.GetProperties())
                {
                    yield return property.Name;
                }
            }
        }

        /// <summary>
        /// GetColumns and GetValues walk GetProperties(obj) the same way, so the Nth name and the
        /// Nth value belong to the same property; Save&lt;T&gt; relies on that pairing.
        /// </summary>
        public static IEnumerable<string> GetColumns(IDbTable obj)
        {
            foreach (PropertyInfo property in GetProperties(obj))
            {
                yield return property.Name;
            }
        }

        // Get database field values from the IDbTable derived object
        public static IEnumerable<object> GetValues(IDbTable obj)
        {
            // Values are read as the sequence is enumerated, not when GetValues is called.
            foreach (PropertyInfo property in GetProperties(obj))
            {
                yield return property.GetValue(obj);
            }
        }

        // Get value given columns string
        public static IEnumerable<object> GetPropertyValues(object obj)
        {
            // Reads every public property of the runtime type, not just the mapped columns.
            PropertyInfo[] properties = obj.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                yield return property.GetValue(obj);
            }
        }

        public static object[] GetAllPeriodSumOfDataType(int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, string excludedRecordIDs = null, params NodeType[] dataTypes)
        {
            return Database.GetAllPeriodSumOfDataType(parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, excludedRecordIDs, dataTypes);
        }

        public static object[] GetAllConsolidationPeriodSumOfDataType(int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, params NodeType[] dataTypes)
        {
            return Database.GetAllConsolidationPeriodSumOfDataType(parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes);
        }

        /// <summary>
        /// Passes index as both start and end, so it sums one period. Null, empty or DBNull results
        /// give zero; otherwise the first cell must be a boxed decimal, since unboxing another
        /// numeric type throws InvalidCastException.
        /// </summary>
        public static decimal GetSumOfDataType(bool consolidated, int index, int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, params NodeType[] dataTypes)
        {
            object[][] results = Database.GetSumOfDataType(consolidated, index, index, parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes);
            if (results == null || results.Length == 0 || results[0].Length == 0 || results[0][0] is DBNull)
            {
                return decimal.Zero;
            }
            else
            {
                return (decimal)results[0][0];
            }
        }

        /// <summary>
        /// Sums from startIndex through index, with the same zero and unboxing rules as
        /// GetSumOfDataType.
        /// </summary>
        public static decimal GetBalanceSumOfDataType(bool consolidated, int startIndex, int index, int?[] parentNodeIds, int? currencyNodeId, int? bankNodeId, int? sign, int? budgetNodeId, params NodeType[] dataTypes)
        {
            if (startIndex > index) { return decimal.Zero; } // less than period 1, return empty
            object[][] results = Database.GetSumOfDataType(consolidated, startIndex, index, parentNodeIds, currencyNodeId, bankNodeId, sign, budgetNodeId, dataTypes);
            if (results == null || results.Length == 0 || results[0].Length == 0 || results[0][0] is DBNull)
            {
                return decimal.Zero;
            }
            else
            {
                return (decimal)results[0][0];
            }
        }

        public static DataView ExportForecast(int? forecastid, bool noValues = false)
        {
            return Database.ExportForecast(forecastid, noValues);
        }

        /// <summary>
        /// Executes a caller-built command; cached values and labels stay as they were until
        /// ClearValueCache or ClearCache runs.
        /// </summary>
        public static int ExecuteNonQuery(string command)
        {
            return Database.ExecuteNonQuery(command);
        }

        public static DataView GetDataView(string command)
        {
            return Database.GetDataView(command);
        }

        public static DataView GetPnlSummaryDataView(int? budgetNodeId, int? bankNodeId, int yearIndex, Frequency frequency)
        {
            return Database.GetPnlSummaryDataView(budgetNodeId, bankNodeId, yearIndex, frequency);
        }

        public static DataView GetBalanceSheetSummaryDataView(int? budgetNodeId, int? bankNodeId, int yearIndex, Frequency frequency)
        {
            return Database.GetBalanceSheetSummaryDataView(budgetNodeId, bankNodeId, yearIndex, frequency);
        }

        public static DataView GetSectionDataView(int? sectionNodeId, int? currencyNodeId, NodeType resultType, int yearIndex, params NodeType[] dataTypes)
        {
            return Database.GetSectionDataView(sectionNodeId, currencyNodeId, resultType, yearIndex, dataTypes);
        }

        public static DataView GetReportDataView(NodeType reportType, Frequency frequency, int? index, int? bankNodeId, string code2, string code3, params int?[] budgetNodeIds)
        {
            return Database.GetReportDataView(reportType, frequency, index, bankNodeId, code2, code3, budgetNodeIds);
        }

        public static DataView GetEntryDataView(NodeType reportType, int index, int? budgetNodeId)
        {
            return Database.GetEntryDataView(reportType, index, budgetNodeId);
        }

        public static void ResetActualsDataView(int index, int? budgetNodeId, bool ResetBoth, bool isPnl)
        {
            Database.ResetActualsDataView(index, budgetNodeId, ResetBoth, isPnl);
        }

        public static DataView GetRecordList(int? forecastNodeId)
        {
            return Database.GetRecordList(forecastNodeId);
        }

        public static DataView GetDataList(int? forecastNodeId)
        {
            return Database.GetDataList(forecastNodeId);
        }

        public static DataView GetRecordDetailList(int? forecastNodeId)
        {
            return Database.GetRecordDetailList(forecastNodeId);
        }

        public static DataView GetForecastList(int? userguid)
        {
            return Database.GetForecastList(userguid);
        }

        public static DataView GetExportForecastList(int? userguid)
        {
            return Database.GetExportForecastList(userguid);
        }

        public static DataView GetConsolidationTree(int? consolidationNodeId, int consolidationType)
        {
            return Database.GetConsolidationTree(consolidationNodeId, consolidationType);
        }

        public static DataView GetAllDecendantForecastNodeIds(int? consolidationNodeID)
        {
            return Database.GetAllDecendantForecastNodeIds(consolidationNodeID);
        }

        public static DataView GetForecastTreeByName(int? consolidationNodeId)
        {
            return Database.GetForecastTreeByName(consolidationNodeId);
        }

        public static DataView GetForecastTreeByGLCode(int? consolidationNodeId)
        {
            return Database.GetForecastTreeByGLCode(consolidationNodeId);
        }

        /// <summary>
        /// Upgrade calls this with ProgramVersion after all its other steps.
        /// </summary>
        public static void SetDatabaseVersion(string value)
        {
            Database.SetDatabaseVersion(value);
        }

        /// <summary>
        /// Init uses both checks and throws NotEnoughPermissionException, which it then stores,
        /// when either returns false.
        /// </summary>
        public static bool HasEnoughPermissionForUpgrade()
        {
            return Database.HasEnoughPermissionForUpgrade();
        }

        public static bool HasEnoughGeneralPermission()
        {
            return Database.HasEnoughGeneralPermission();
        }

        private static bool IsUpgradeNeeded()
        {
            // It needs upgrade if:
            // 1. The version number if empty, which means it's a newly created database,
            // 2. The version number is lower than current program version
            try
            {
                string dbversion = GetDatabaseVersion();
                if (dbversion == null)
                {
                    // newly created database
                    return true;
                }

                // A negative comparison is treated as the database being newer than this program
                // and rejected; zero means the versions match and no upgrade runs; a positive
                // result starts the upgrade.
                int versionCompare = Utilities.CompareVersion(ProgramVersion, dbversion);
                if (versionCompare < 0)
                {
                    throw new NewerDatabaseException();
                }

                return versionCompare > 0;
            }
            catch (NewerDatabaseException ex)
            {
                // These two are rethrown as they are so Init stores them unchanged; any other
                // failure, such as one from reading or comparing the version, is wrapped in
                // InvalidDatabaseVersionException.
                throw ex;
            }
            catch (NotAValidDalriliaDatabaseException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new InvalidDatabaseVersionException(ex);
            }
        }

        /// <summary>
        /// Brackets the work with OnLoading and Loaded on the back end. The NodeType and
        /// InputDataUnit tables are dropped and recreated from their types on every upgrade, then
        /// views and stored procedures are loaded.
        /// </summary>
        private static void Upgrade()
        {
            Database.OnLoading();
            DropTable(typeof(NodeType));
            InitTable(typeof(NodeType));
            DropTable(typeof(InputDataUnit));
            InitTable(typeof(InputDataUnit));

            Database.LoadViews();
            Database.LoadStoreProcedures();

            Database.Loaded();

            // Stamped last: if any earlier step throws, the old version stays stored,
            // IsUpgradeNeeded still returns true, and the next Init repeats the upgrade.
            SetDatabaseVersion(ProgramVersion);
        }

        /// <summary>
        /// A null result is what IsUpgradeNeeded takes as a newly created database.
        /// </summary>
        public static string GetDatabaseVersion()
        {
            return Database.GetDatabaseVersion();
        }

        /// <summary>
        /// Uses the database name from the current details, so a back end with details must already
        /// exist.
        /// </summary>
        public static void CreateDatabase()
        {
            Database.CreateDatabase(Database.DatabaseDetails.DatabaseName);
        }

        public static object[] GetNodeIdsByName(int? forecastNodeId, string nodePathByName)
        {
            return Database.GetNodeIdsByName(forecastNodeId, nodePathByName);
        }

        public static object[] GetChildrenNodeIdsOfType(int? parentNodeId, params NodeType[] nodetype)
        {
            return Database.GetChildrenNodeIdsOfType(parentNodeId, nodetype);
        }

        /// <summary>
        /// ConcurrentDictionary.Keys returns a snapshot, so removing entries inside the loop is
        /// allowed; entries another thread adds meanwhile may survive. The next GetValue for a
        /// removed key reloads its block of twelve.
        /// </summary>
        public static void ClearValueCache(int? nodeId)
        {
            foreach(Tuple<int?, int> key in ValueCache.Keys.Where(key => key.Item1 == nodeId))
            {
                decimal value; 
                ValueCache.TryRemove(key, out value);
            }
        }

        // Clear value cache between indexes inclusively
        public static void ClearValueCache(int? nodeId, int fromIndex, int toIndex)
        {
            // Inclusive on both ends: fromIndex 12 and toIndex 23 remove indexes 12 through 23 for
            // that node.
            foreach (Tuple<int?, int> key in ValueCache.Keys.Where(key => key.Item1 == nodeId && key.Item2 >= fromIndex && key.Item2 <= toIndex))
            {
                decimal value;
                ValueCache.TryRemove(key, out value);
            }
        }

        /// <summary>
        /// Empties all three caches, so the next reads go to the database.
        /// </summary>
        public static void ClearCache()
        {
            ValueCache.Clear();
            LabelCache.Clear();
            LocalizedLabelCache.Clear();
        }

        public static void CopyValues(int? fromBudgetNodeId, int? toBudgetNodeId)
        {
            Database.CopyValues(fromBudgetNodeId, toBudgetNodeId);
            // The back-end copy bypasses ValueCache, so every cache is dropped to avoid serving
            // values read before the copy.
            ClearCache();
        }

        public static NodeType GetDerivationType(int? recordNodeId, NodeType budgetDataType)
        {
            return Database.GetDerivationType(recordNodeId, budgetDataType);
        }

        public static int? GetCurrencyNodeId(int? recordNodeId)
        {
            return Database.GetCurrencyNodeId(recordNodeId);
        }

        /// <summary>
        /// Finds the object that owns the member in a property lambda. A constant target, as in ()
        /// =&gt; this.Prop where this is captured as a constant, is returned directly; otherwise
        /// the expression is probed dynamically for Object.Expression.Value, and any failure leaves
        /// null. The final cast throws InvalidCastException if the object found is not an
        /// IDbEntity.
        /// </summary>
        private static IDbEntity GetEntity(MemberExpression me)
        {
            dynamic entity = null;
            if (me.Expression is ConstantExpression)
            {
                entity = ((ConstantExpression)me.Expression).Value;
            }
            else
            {
                try
                {
                    entity = ((dynamic)me.Expression).Object.Expression.Value;
                }
                catch
                {
                    // do nothing
                }
            }
            return (IDbEntity)entity;
        }

        public static int? GetBankAccountNodeId(int? recordNodeId)
        {
            return Database.GetBankAccountNodeId(recordNodeId);
        }

        public static IEnumerable<int> GetBankAccountRecordIds(int? bankRecordNodeId)
        {
            return Database.GetBankAccountRecordIds(bankRecordNodeId);
        }

        public static int? GetSalesTaxRateNodeId(int? recordNodeId)
        {
            return Database.GetSalesTaxRateNodeId(recordNodeId);
        }

        public static int? GetResultNodeIdByBudgetDataType(int? recordNodeId, NodeType budgetType, NodeType BudgetDataType)
        {
            return Database.GetResultNodeIdByBudgetDataType(recordNodeId, budgetType, BudgetDataType);
        }

        public static int? GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(int? recordNodeId, NodeType budgetType, NodeType BudgetDataType, string currencyTLA)
        {
            return Database.GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(recordNodeId, budgetType, BudgetDataType, currencyTLA);
        }

        public static DataView GetConsolidatedValues(int? consolidationNodeId, bool forceCalculation, int GetConsolidatedValues)
        {
            return Database.GetConsolidatedValues(consolidationNodeId, forceCalculation, GetConsolidatedValues);
        }

        public static IEnumerable<int> GetRecordNodeIdsByCurrency(IDbNode node)
        {
            return Database.GetRecordNodeIdsByCurrency(node);
        }

        public static IEnumerable<int> GetRecordNodeIdsBySalesTax(IDbNode node)
        {
            return Database.GetRecordNodeIdsBySalesTax(node);
        }

        public static IEnumerable<int> GetRecordNodeIdsByPensionScheme(IDbNode node)
        {
            return Database.GetRecordNodeIdsByPensionScheme(node);
        }

        public static void UpgradeFromPreviousVersion(string version)
        {
            Database.FixPreviousVersion(version);
        }

        public static decimal GetBalanceSheetDifference(int? budgetNodeId, int? currencyNodeId, int index)
        {
            return Database.GetBalanceSheetDifference(budgetNodeId, currencyNodeId, index);
        }

        public static decimal GetActualsBalanceSheetDifference(int? budgetNodeId, int? currencyNodeId, int index)
        {
            return Database.GetActualsBalanceSheetDifference(budgetNodeId, currencyNodeId, index);
        }

        public static object[] GetEntityProperty(int? nodeId, string table, params string[] prop)
        {
            return Database.GetEntityProperty(nodeId, table, prop);
        }

        public static void SetConsolidatedResult(int? recordNodeId, int? currencyNodeId, int? budgetNodeId, NodeType budgetDataType, int index, decimal value)
        {
            Database.SetConsolidatedResult(recordNodeId, currencyNodeId, budgetNodeId, budgetDataType, index, value);
        }

        public static decimal GetConsolidatedResult(int? recordNodeId, int? currencyNodeId, int? budgetNodeId, NodeType budgetDataType, int index)
        {
            return Database.GetConsolidatedResult(recordNodeId, currencyNodeId, budgetNodeId, budgetDataType, index);
        }

        public static DataView GetForecastViewExportData(NodeType reportType, int format, NodeType budgetType, params int[] prop)
        {
            return Database.GetForecastViewExportData(reportType, format, budgetType, prop);
        }
        
        public static DataView GetAllRecordWithExternalCodes()
        {
            return Database.GetAllRecordWithExternalCodes();
        }

        public static DataView GetAllRecordsForPronto()
        {
            return Database.GetAllRecordsForPronto();
        }

        public static DataTable LoadSubAccounts(int? forecastNodeId)
        {
            return Database.LoadSubAccounts(forecastNodeId);
        }

        public static DataTable LoadSegments(int? forecastNodeId, int? segmentID)
        {
            return Database.LoadSegments(forecastNodeId, segmentID);
        }

        public static int GetSelectedSegment(int? forecastNodeId)
        {
            return Database.GetSelectedSegments(forecastNodeId);
        }

        public static bool Exists(string tableName, string columnName, int? identifier)
        {
            return Database.Exists(tableName, columnName, identifier);
        }

        public static bool SpecificExists(string tableName, string columnName, int? identifier, string columnName2, int? identifier2)
        {
            return Database.SpecificExists(tableName, columnName, identifier, columnName2, identifier2);
        }

        public static bool Save(string table, string updateColumnName, string updateValue, string identifierColumn, string identifierValue)
        {
            return Database.Save(table, updateColumnName, updateValue, identifierColumn, identifierValue);
        }

        public static bool RemoveRecord(string tableName, string columnName, int? identifier)
        {
            return Database.RemoveRecord(tableName, columnName, identifier);
        }

        public static bool XeroDBDetailsExecution(string query, string userID, string tenantId, int forecastNodeID)
        {
            return Database.XeroDBDetailsExecution(query, userID, tenantId, forecastNodeID);
        }

        public static DataTable GetXeroDetails(string query)
        {
            return Database.GetXeroDetails(query);
        }

        public static DataSet ExecuteGetQuery(string query)
        {
            return Database.ExecuteGetQuery(query);
        }

        public static DataSet GetIntegrationMapping(int ForecastNodeID)
        {
            return Database.GetIntegrationMapping(ForecastNodeID);
        }
        public static void UpdateSegmentSelection(int forecastNodeID,string SegementID, bool IsSelected)
        {
            Database.UpdateSegmentSelection(forecastNodeID,SegementID,IsSelected);
        }

        public static void ExecuteDuplicateDelete(int forecastNodeId)
        {
            Database.ExecuteDuplicateDelete(forecastNodeId);
        }

    }
}
