namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// The database of this machine's PostgreSQL server, reached through its socket folder with the
    /// operating system's login.
    /// </summary>
    public static class LocalDB
    {
        public static readonly string SocketFolder = "/var/run/postgresql";

        /// <summary>
        /// The connection string of the named database. The database itself is made by
        /// DalriliaDb.Init(details, true), so create is not used here.
        /// </summary>
        public static string GetLocalDB(string name, bool create)
        {
            return DatabaseDetails.GetConnectionString(SocketFolder, name);
        }
    }
}
