/*
 * InvalidOperationException that keeps the DatabaseDetails involved and builds its message from
 * that object's server and database names.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class NotEnoughPermissionException : InvalidOperationException
    {
        public DatabaseDetails DatabaseDetails { get; private set; }

        public NotEnoughPermissionException(DatabaseDetails databaseDetails, string message = null) : base(message)
        {
            DatabaseDetails = databaseDetails;
        }

        /// <summary>
        /// Ignores any message passed to the constructor and needs a non-null DatabaseDetails.
        /// </summary>
        public override string Message
        {
            get { return "It seems that you do not have enough permission on database [" + DatabaseDetails.ServerName + "/" + DatabaseDetails.DatabaseName + "]"; }
        }
    }
}
