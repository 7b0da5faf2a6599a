/*
 * InvalidOperationException subtype with no message of its own; one constructor wraps an inner
 * exception as the cause.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class InvalidDatabaseVersionException : InvalidOperationException
    {
        public InvalidDatabaseVersionException()
        {
        }

        public InvalidDatabaseVersionException(Exception innerException) : base(null, innerException)
        {
        }
    }
}
