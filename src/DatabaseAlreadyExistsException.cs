/*
 * InvalidOperationException subtype carrying no message of its own; the second constructor wraps
 * an inner exception.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class DatabaseAlreadyExistsException : InvalidOperationException
    {
        public DatabaseAlreadyExistsException()
        {
        }

        public DatabaseAlreadyExistsException(Exception innerException) : base(null, innerException)
        {
        }
    }
}
