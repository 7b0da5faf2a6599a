/*
 * Holds a database connection string and derives server, database, login and password from it by
 * splitting its "key=value;" pairs. The string comes from one of three places: a persisted XML
 * config table, a caller-supplied string, or parts that UpdateConnectionString assembles and
 * writes back to row 0 of that table. GetConnectionString creates the config table and seeds it
 * with a default row when it is missing or empty. Login and Password cache their parsed values and
 * can be overridden, which changes GetLogInString output but not ConnectionString.
 */
using System;
using System.Data;
using System.IO;

namespace Dalrilia.DataAccessLayer
{
    public class DatabaseDetails
    {
        #region Properties

        public string ConnectionString { get; private set; }

        /// <summary>
        /// Null means not yet parsed; the getters fill these on first read.
        /// </summary>
        private string _login, _password;

        public string Login
        {
            get
            {
                if (_login == null)
                    _login = GetValue("User ID");

                return _login;
            }
            set { _login = value; }
        }

        public string Password
        {
            get
            {
                if (_password == null)
                    _password = GetValue("Password");

                return _password;
            }
            set { _password = value; }
        }

        public string ServerName
        {
            get { return GetValue("Data Source"); }
        }

        public string DatabaseName
        {
            get { return GetValue("Initial Catalog"); }
        }

        public bool IsSqlAuthentication
        {
            // The Windows-auth form built by GetLogInString contains this exact text, so strings
            // built here round-trip; a null string counts as not SQL auth.
            get { return ConnectionString != null && !ConnectionString.Contains("Integrated Security=SSPI"); }
        }

        #endregion

        #region Constructors

        public DatabaseDetails()
            : this(GetConnectionString())
        {
        }

        public DatabaseDetails(string connectionString)
        {
            ConnectionString = connectionString;

            // A null string leaves both parsed values null, so it fails here with
            // InvalidServerNameException.
            if (ServerName == null)
                throw new InvalidServerNameException();
            if (DatabaseName == null)
                throw new InvalidDatabaseNameException();
        }

        /// <summary>
        /// Unlike the string constructor, this one does not check server or database for null, and
        /// it rewrites the config file.
        /// </summary>
        public DatabaseDetails(string server, string database, bool sqlAuth = false, string user = "", string password = "")
        {
            UpdateConnectionString(server, database, sqlAuth, user, password);
        }

        #endregion

        #region Methods

        public static string GetConnectionString()
        {
            DataTable t = new DataTable();
            string configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Forecast 5 Ltd", "DalriliaConfig.xml");

            // A missing file is created holding an empty table with the four-column schema, so the
            // ReadXml below finds typed columns.
            if (!File.Exists(configFilePath))
            {
                t.TableName = "DalriliaConfig";
                t.Columns.Add("ConnectionString", Type.GetType("System.String"));
                t.Columns.Add("ValidCS", Type.GetType("System.Boolean"));
                t.Columns.Add("CallUpgrade", Type.GetType("System.Boolean"));
                t.Columns.Add("NextAutoUpdate", Type.GetType("System.Int64"));
                t.WriteXml(configFilePath, XmlWriteMode.WriteSchema);
            }
            t.ReadXml(configFilePath);

            // With no rows, a default row is written and the table is reread from the file so the
            // returned value is the persisted one.
            if (t.Rows.Count == 0)
            {
                DataRow r2 = t.NewRow();
                r2["ConnectionString"] = LocalDB.GetLocalDB("DalriliaV3_2015", false);
                r2["ValidCS"] = "False";
                r2["CallUpgrade"] = "False";
                r2["NextAutoUpdate"] = "0";
                t.Rows.Add(r2);
                t.WriteXml(configFilePath, XmlWriteMode.WriteSchema);
                t.Rows.Clear();
                t.ReadXml(configFilePath);
            }

            // Only the first row is used.
            return t.Rows[0]["ConnectionString"].ToString();
        }

        public static string GetConnectionString(string server, string database, bool sqlAuth = false, string user = "", string password = "")
        {
            return GetLogInString(server, sqlAuth, user, password) + "Initial Catalog=" + database + ";";
        }

        public static string GetLogInString(string server, bool sqlAuth = false, string user = "", string password = "")
        {
            // Example: ("srv") gives "Data Source=srv;Persist Security Info=True;Integrated
            // Security=SSPI;", and GetConnectionString appends "Initial Catalog=db;" to complete
            // it.
            return !sqlAuth
                ? "Data Source=" + server + ";Persist Security Info=True;Integrated Security=SSPI;"
                : "Data Source=" + server + ";User ID=" + user + ";Password=" + password + ";";
        }

        public string GetLogInString()
        {
            // Rebuilds from the parsed parts, dropping Initial Catalog and using any Login or
            // Password set through the setters.
            return GetLogInString(ServerName, IsSqlAuthentication, Login, Password);
        }

        private void UpdateConnectionString(string server, string database, bool sqlAuth = false, string user = "", string password = "")
        {
            string resultConnectionString = GetConnectionString(server, database, sqlAuth, user, password);

            string configFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Forecast 5 Ltd", "DalriliaConfig.xml");
            DataTable t = new DataTable();
            // Expects the config file and its row 0 to exist; ConnectionString is only changed
            // after the write succeeds.
            t.ReadXml(configFilePath);
            t.Rows[0]["ConnectionString"] = resultConnectionString;
            t.Rows[0]["ValidCS"] = true;
            t.WriteXml(configFilePath, XmlWriteMode.WriteSchema);

            ConnectionString = resultConnectionString;
        }

        private string GetValue(string key)
        {
            if (ConnectionString != null && key!=null)
            {
                foreach (string pair in ConnectionString.Split(';'))
                {
                    string[] arr = pair.Split('=');
                    // Key matching ignores case and surrounding spaces, but the value is returned
                    // untrimmed; for "Data Source=srv;Initial Catalog=db;" the key "initial
                    // catalog" yields "db".
                    if (arr[0].ToLower().Trim() == key.ToLower().Trim())
                        return arr[1];
                }
            }
            return null;
        }

        #endregion
    }
}
