using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// One forecast period, with its date, frequency, index and labels.
    /// </summary>
    public interface IDbTable_Period : IDbForecastNodeId
    {
        DateTime Date { get; }
        Frequency Frequency { get; }
        Int32 Index { get; }
        String Label { get; }
        String LongLabel { get; }
        String NumberFormatLabel { get; } //Need in UI to string header formatting time must be done
    }
}
