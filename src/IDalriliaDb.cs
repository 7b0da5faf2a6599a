/*
 * Declares the whole data-access contract the rest of the program works through. It covers row
 * insert, save, load and delete of IDbTable entities; decimal values stored per node id and period
 * index; sums over node types; database and schema setup; and many queries that return DataTable,
 * DataView, DataSet or Object arrays for display. Most node ids are typed Int32?, so callers may
 * pass null and each implementer decides what that means. Several members take a whole command or
 * query as one String, so the caller has to build that text itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// decription of each method/property can be found in DalriliaDb.cs
    /// </summary>
    public interface IDalriliaDb
    {
        /// <summary>
        /// DatabaseDetails has a setter, so callers can replace it on an existing instance;
        /// IdentitySeed can only be read.
        /// </summary>
        DatabaseDetails DatabaseDetails { get; set; }
        Int32 IdentitySeed { get; }

        /// <summary>
        /// Columns and values arrive as two separate sequences, so the caller must keep them
        /// aligned by position. The Int32? result lets an implementer return null instead of an id.
        /// </summary>
        Int32? Insert(String table, IEnumerable<String> columns, IEnumerable<Object> values);
        Int32? InsertFromImport(String table, IEnumerable<String> columns, IEnumerable<Object> values);

        /// <summary>
        /// Takes the same parallel columns and values as Insert, but applies them to an existing
        /// IDbTable entity and reports the outcome as a Boolean.
        /// </summary>
        Boolean Save(IDbTable entity, IEnumerable<String> columns, IEnumerable<Object> values);
        Boolean Load(IDbTable entity, Int32? nodeId, IEnumerable<String> columns);
        DataTable LoadChildren(Int32? id);
        DataTable LoadTree(Int32? id);

        void DropTable(Type type);
        void InitTable(Type type);

        /// <summary>
        /// Both index and defaultValue default to 0, so GetValue(id) means GetValue(id, 0, 0).
        /// GetSingleValue makes the index mandatory, and GetBalance has no default value at all.
        /// </summary>
        Decimal GetValue(Int32? nodeId, Int32 index = 0, Decimal defaultValue = 0);
        Decimal GetSingleValue(Int32? nodeId, Int32 index, Decimal defaultValue = 0);
        Decimal GetBalance(Int32? nodeId, Int32 index);
        Decimal GetOpening(Int32? nodeId, Decimal defaultValue = 0);
        String GetLocalizedLabel(Object obj, String local);

        /// <summary>
        /// The setters use the same (nodeId, index) addressing as the getters above, so a value
        /// written with SetValue(id, 3, v) is read back with GetValue(id, 3).
        /// </summary>
        void SetValue(Int32? nodeId, Int32 index, Decimal value);
        void SetSingleValue(Int32? nodeId, Int32 index, Decimal value);
        void SetValues(String command);
        /// <summary>
        /// Unlike SetValue, this returns a String and writes nothing itself. SetValues and
        /// ExecuteNonQuery are the members that accept command text.
        /// </summary>
        String GetValueListUpdateScript(Int32? nodeId, Int32 index, Decimal value);
        void SetOpening(Int32? nodeId, Decimal value);
        void SetLocalizedLabel(Object obj, String local, String value);
        void SetDatabaseVersion(String value);

        /// <summary>
        /// DeleteTree returns a Boolean. IsReferenced and GetReferenceNodeIds take an IDbNode
        /// object rather than a bare id.
        /// </summary>
        Boolean DeleteTree(Int32? nodeId);
        Boolean IsReferenced(IDbNode node);
        IEnumerable<Int32> GetReferenceNodeIds(IDbNode node);
        String CheckError();

        /// <summary>
        /// dataTypes is a params array and comes last, so every filter before it is positional, and
        /// the nullable ones accept null. startIndex and endIndex bound the periods summed, and the
        /// result is a jagged Object array.
        /// </summary>
        Object[][] GetSumOfDataType(Boolean consolidated, Int32 startIndex, Int32 endIndex, Int32?[] parentNodeIds, Int32? currencyNodeId, Int32? bankNodeId, Int32? sign, Int32? budgetNodeId, params NodeType[] dataTypes);
        /// <summary>
        /// excludedRecordIDs is an optional String placed before the params array. To pass data
        /// types positionally, the caller must also supply it, even if only as null; otherwise it
        /// has to be named.
        /// </summary>
        Object[] GetAllPeriodSumOfDataType(Int32?[] parentNodeIds, Int32? currencyNodeId, Int32? bankNodeId, Int32? sign, Int32? budgetNodeId, String excludedRecordIDs = null, params NodeType[] dataTypes);
        Object[] GetAllConsolidationPeriodSumOfDataType(Int32?[] parentNodeIds, Int32? currencyNodeId, Int32? bankNodeId, Int32? sign, Int32? budgetNodeId, params NodeType[] dataTypes);
        /// <summary>
        /// Returns pairs of an Int32 and a Decimal for the fromIndex to toIndex range, rather than
        /// a dense array of values.
        /// </summary>
        Tuple<Int32, Decimal>[] GetAllValues(Int32? nodeId, Int32 fromIndex, Int32 toIndex);

        //ConsolidationBase.cs
        DataView ExportForecast(Int32? selectedforecastid, Boolean noValues = false);

        /// <summary>
        /// ExecuteNonQuery and GetDataView receive their command as a single String, so any values
        /// have to be composed into that text before the call.
        /// </summary>
        Int32 ExecuteNonQuery(String command);
        DataView GetDataView(String command);
        void CreateDatabase(String name);
        Boolean DatabaseExists(String name);
        String GetDatabaseVersion();

        //Specific to UI
        DataView GetForecastList(Int32? userNodeId);
        DataView GetExportForecastList(Int32? userNodeId);
        /// <summary>
        /// consolidationType is a plain Int32 here, while IDbTable_ConsolidationOptions exposes a
        /// ConsolidationType enum.
        /// </summary>
        DataView GetConsolidationTree(Int32? consolidationNodeId, Int32 consolidationType);
        DataView GetAllDecendantForecastNodeIds(Int32? consolidationNodeId);
        DataView GetForecastTreeByName(Int32? consolidationNodeId);
        DataView GetForecastTreeByGLCode(Int32? consolidationNodeId);
        DataView GetPnlSummaryDataView(Int32? budgetNodeId, Int32? bankNodeId, Int32 yearIndex, Frequency frequency);
        DataView GetBalanceSheetSummaryDataView(Int32? budgetNodeId, Int32? bankNodeId, Int32 yearIndex, Frequency frequency);
        DataView GetSectionDataView(Int32? sectionNodeId, Int32? currencyNodeId, NodeType resultType, Int32 yearIndex, params NodeType[] dataTypes);
        /// <summary>
        /// budgetNodeId is a params Int32?[] after code2 and code3, so zero, one or several budget
        /// ids can follow in one call.
        /// </summary>
        DataView GetReportDataView(NodeType reportType, Frequency frequency, Int32? index, Int32? bankNodeId, String code2, String code3, params Int32?[] budgetNodeId);
        DataView GetEntryDataView(NodeType reportType, Int32 periodIndex, Int32? budgetNodeId);
        void ResetActualsDataView(Int32 periodIndex, Int32? budgetNodeId, Boolean ResetBoth, Boolean isPnl);
        Object[] GetNodeIdsByName(Int32? forecastNodeId, String nodePathByName);
        Object[] GetChildrenNodeIdsOfType(Int32? parentNodeId, NodeType[] nodetype);
        IEnumerable<String> GetAllRecordCode02(Int32? NodeId);
        IEnumerable<String> GetAllRecordCode03(Int32? NodeId);

        /// <summary>
        /// These take no arguments and return nothing, so any database they touch is reached
        /// through the instance itself.
        /// </summary>
        void OnLoading();
        void LoadViews();
        void AddThirdPartyViews();
        void RemoveThirdPartyViews();
        Boolean TokenTableExists();
        void CreateXeroTokenTable();
        void ReindexDB();
        void LoadStoreProcedures();
        void Loaded();
        void CopyValues(Int32? fromBudgetNodeId, Int32? toBudgetNodeId);

        //EditableRecordListBoxControl ctor
        DataView GetRecordList(Int32? forecastNodeId);
        //CloseActuals
        DataView GetRecordDetailList(Int32? forecastNodeId);
        //Data
        DataView GetDataList(Int32? forecastNodeId);

        NodeType GetDerivationType(Int32? recordNodeId, NodeType budgetDataType);
        Int32? GetCurrencyNodeId(Int32? recordNodeId);
        Int32? GetBankAccountNodeId(Int32? recordNodeId);
        IEnumerable<Int32> GetBankAccountRecordIds(Int32? bankRecordNodeId);
        Int32? GetSalesTaxRateNodeId(Int32? recordNodeId);

        /// <summary>
        /// Both look up a result node from a record id and two NodeType values. The second also
        /// narrows the lookup by a currency code given as a String.
        /// </summary>
        Int32? GetResultNodeIdByBudgetDataType(Int32? recordNodeId, NodeType budgetType, NodeType BudgetDataType);
        Int32? GetResultNodeIdByBudgetDataTypeAndCurrencyNodeId(Int32? recordNodeId, NodeType budgetType, NodeType BudgetDataType, String currencyTLA);

        /// <summary>
        /// The last Int32 parameter has the same name as the method itself.
        /// </summary>
        DataView GetConsolidatedValues(Int32? consolidationNodeId, Boolean forceCalculation, Int32 GetConsolidatedValues);
        //Check
        Boolean HasEnoughPermissionForUpgrade();
        Boolean HasEnoughGeneralPermission();
        /// <summary>
        /// Each of these returns record ids for an IDbNode, one per kind of reference: currency,
        /// sales tax or pension scheme.
        /// </summary>
        IEnumerable<Int32> GetRecordNodeIdsByCurrency(IDbNode node);
        IEnumerable<Int32> GetRecordNodeIdsBySalesTax(IDbNode node);
        IEnumerable<Int32> GetRecordNodeIdsByPensionScheme(IDbNode node);

        void FixPreviousVersion(String version);

        Decimal GetBalanceSheetDifference(Int32? budgetNodeId, Int32? currencyNodeId, Int32 index);
        Decimal GetActualsBalanceSheetDifference(Int32? budgetNodeId, Int32? currencyNodeId, Int32 index);
        /// <summary>
        /// prop is a params array of property names read from the named table, and the values come
        /// back as a loosely typed Object[].
        /// </summary>
        Object[] GetEntityProperty(Int32? nodeId, String table, params String[] prop);

        /// <summary>
        /// The setter and getter share the same five-part key (record, currency, budget, data type,
        /// period index), so both must be called with matching arguments.
        /// </summary>
        void SetConsolidatedResult(Int32? recordNodeId, Int32? currencyNodeId, Int32? budgetNodeId, NodeType budgetDataType, Int32 index, Decimal value);
        Decimal GetConsolidatedResult(Int32? recordNodeId, Int32? currencyNodeId, Int32? budgetNodeId, NodeType budgetDataType, Int32 index);
        DataView GetForecastViewExportData(NodeType reportType, Int32 format, NodeType forecastType, params Int32[] prop);

        // functions for GL code function in actuals profile option
        DataTable LoadSubAccounts(Int32? forecastNodeId);
        DataView GetAllRecordWithExternalCodes();
        DataView GetAllRecordsForPronto();
        //for config segments
        DataTable LoadSegments(Int32? forecastNodeId, Int32? SegmentID);
        int GetSelectedSegments(Int32? forecastNodeId);

        /// <summary>
        /// These take the table and column names as Strings. This Save overload passes both the
        /// update value and the identifier value as Strings, unlike the entity-based Save above.
        /// </summary>
        Boolean Exists(String tableName, String columnName, Int32? identifier);
        Boolean SpecificExists(String tableName, String columnName, Int32? identifier, String columnName2, Int32? identifier2);
        Boolean Save(String table, String updateColumnName, String updateValue, String identifierColumn, String identifierValue);
        Boolean RemoveRecord(String tableName, String columnName, Int32? identifier);

        /// <summary>
        /// Takes a query string plus user, tenant and forecast identifiers, and reports the outcome
        /// as a Boolean.
        /// </summary>
        Boolean XeroDBDetailsExecution(String query, String userID, String tenantId, Int32 forecastNodeID);
        DataTable GetXeroDetails(String query);
        DataSet ExecuteGetQuery(string query);
        DataSet GetIntegrationMapping(int ForecastNodeID);
        /// <summary>
        /// Uses lowercase int and a String segment id, while most other members here use Int32?
        /// node ids.
        /// </summary>
        void UpdateSegmentSelection(int forecastNodeID, string SegementID, bool IsSelected);
        
        void ExecuteDuplicateDelete(int forecastNodeId);
    }
}
