/*
 * Adds a settable IsEnabled flag to the IDbForecastNodeId members.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Department : IDbForecastNodeId
    {
        Boolean IsEnabled { get; set; }
    }
}
