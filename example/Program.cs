/*
 * Opens or creates a local PostgreSQL database through the DalriliaDb facade, then exercises it
 * end to end. The backend type is registered first, and only then are the connection details
 * given. Creation is tried first and falls back to opening the existing database. Two nodes are
 * inserted, a record is saved and then read back into a fresh instance, and a period value is
 * written and read. The exit code is 1 when the database cannot be used and 0 otherwise.
 */
using System;
using Dalrilia.Common;
using Dalrilia.DataAccessLayer;

namespace Dalrilia.Example
{
    /// <summary>
    /// A record entity as a caller writes one: its setters save through the facade unless it is loading.
    /// </summary>
    public class Record : IDbEntity, IDbTable_Record
    {
        private string fullGLCode;

        public int? Id { get; set; }
        public int? NodeId { get; set; }
        public int? ForecastNodeId { get; set; }
        public bool IsLoading { get; set; }
        public int? SectionNodeId { get; set; }
        public int? CurrencyNodeId { get; set; }
        public int? BankNodeId { get; set; }
        public int? SalesTaxRateNodeId { get; set; }
        public int? DepartmentNodeId { get; set; }
        public bool IsEliminated { get; set; }
        public string RecordCode01 { get; set; }
        public string RecordCode02 { get; set; }
        public string RecordCode03 { get; set; }
        public string DepartmentTag { get; set; }
        public string CostCenter { get; set; }
        public string FullGLCode { get { return fullGLCode; } set { fullGLCode = value; DalriliaDb.Save(() => FullGLCode); } }
        public string PLDepnGLCode { get; set; }
        public string PLInterestGLCode { get; set; }
        public string AccumDepnGLCode { get; set; }
        public string IntegrationGlCodeId { get; set; }
        public string IntegrationOtherGlCodes { get; set; }
        public string IntegrationPLGlCodes { get; set; }
        public string IntegrationIntGlCodes { get; set; }
        public DCFrequency DCFrequencyId { get; set; }
        public int? DayIndex { get; set; }

        public string ToDebugString() { return "Record " + Id + " of node " + NodeId; }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            // The first argument names the database; with no arguments it is DalriliaExample.
            string name = args.Length > 0 ? args[0] : "DalriliaExample";
            DalriliaDb.Init(typeof(PostgreSqlDb));
            DatabaseDetails details = new DatabaseDetails(LocalDB.GetLocalDB(name, false));
            try
            {
                // Passing true asks for the database to be created; PostgreSqlDb.CreateDatabase
                // throws DatabaseAlreadyExistsException when the name is taken, and the catch
                // below reopens it with false.
                DalriliaDb.Init(details, true);
            }
            catch (DatabaseAlreadyExistsException)
            {
                DalriliaDb.Init(details, false);
            }
            if (!DalriliaDb.IsValid)
            {
                Console.WriteLine("Cannot open " + name + ": " + DalriliaDb.ConnectionException.Message);
                return 1;
            }
            Console.WriteLine("Opened " + details.DatabaseName + ", version " + DalriliaDb.GetDatabaseVersion());

            // Enum values such as NodeType.Report are sent as their integers, and the new Id comes
            // back from RETURNING; on a fresh table the first Id is the identity seed, 1000.
            int? forecastId = DalriliaDb.Insert(typeof(IDbTable_Node), new[] { "NodeType", "Name" }, NodeType.Report, "Forecast");
            int? nodeId = DalriliaDb.Insert(typeof(IDbTable_Node), new[] { "NodeType", "Name", "ParentNodeId", "OrderIndex" }, NodeType.LhsReceipts, "Sales", forecastId, 1);
            Record record = new Record { NodeId = nodeId, ForecastNodeId = forecastId, RecordCode02 = "North" };
            // Record.Id is null here, so PostgreSqlDb.Save inserts the row and writes the new Id
            // back into record.Id.
            DalriliaDb.Save(record);
            record.FullGLCode = "4000-01";

            // IsLoading is set before Load because Load fills each column through the property's
            // setter, and the FullGLCode setter calls DalriliaDb.Save.
            Record loaded = new Record { IsLoading = true };
            DalriliaDb.Load(loaded, nodeId);
            Console.WriteLine("Loaded record " + loaded.Id + " of node " + loaded.NodeId + ": code " + loaded.RecordCode02 + ", GL code " + loaded.FullGLCode);

            // Index 0 is the first period; index -1 holds the opening balance.
            DalriliaDb.SetValue(nodeId, 0, 1250.50m);
            Console.WriteLine("Value at period 0: " + DalriliaDb.GetValue(nodeId, 0) + "; label of " + NodeType.LhsReceipts + ": " + Localization.GetEnglishLabel(NodeType.LhsReceipts));
            // Lists the distinct, non-null RecordCode02 values of the forecast's records in sorted
            // order; with the one record saved above, the output is North.
            Console.WriteLine("Codes 02 of the forecast's records: " + string.Join(", ", DalriliaDb.GetAllRecordCode02(forecastId)));
            return 0;
        }
    }
}
