/*
 * Parameterless InvalidOperationException subtype; DatabaseDetails throws it when no Initial
 * Catalog value parses.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class InvalidDatabaseNameException : InvalidOperationException
    {
        public InvalidDatabaseNameException()
        {
        }
    }
}
