/*
 * InvalidOperationException subtype with no message of its own, optionally wrapping an inner
 * exception.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public class CannotSaveConfigException : InvalidOperationException
    {
        public CannotSaveConfigException()
        {
        }

        public CannotSaveConfigException(Exception innerException) : base(null, innerException)
        {
        }
    }
}
