/*
 * InvalidOperationException subtype with no message of its own; the second constructor wraps the
 * underlying exception.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class NotAValidDalriliaDatabaseException : InvalidOperationException
    {
        public NotAValidDalriliaDatabaseException()
        {
        }

        public NotAValidDalriliaDatabaseException(Exception innerException) : base(null, innerException)
        {
        }
    }
}
