/*
 * Parameterless InvalidOperationException subtype with no data or message of its own.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class NewerDatabaseException : InvalidOperationException
    {
        public NewerDatabaseException()
        {
        }
    }
}
