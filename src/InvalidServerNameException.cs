/*
 * Parameterless InvalidOperationException subtype; DatabaseDetails throws it when no Data Source
 * value parses.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class InvalidServerNameException : InvalidOperationException
    {
        public InvalidServerNameException()
        {
        }
    }
}
