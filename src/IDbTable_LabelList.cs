/*
 * Adds an Int32 Index and a String Label to IDbForecastNodeId.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_LabelList : IDbForecastNodeId
    {
        Int32 Index { get; }
        String Label { get; }
    }
}
