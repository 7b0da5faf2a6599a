using System;

namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// Tracking fields for unique rows: timestamps, Guid and activity flags.
    /// </summary>
    public interface IDbUnique : IDbNodeId
    {
        DateTime Created { get; set; }
        DateTime LastUpdated { get; set; }
        DateTime LastUsed { get; set; }
        /// <summary>
        /// The Guid is excluded when P&amp;L and cashflow rows are copied, so a copy gets its own
        /// Guid.
        /// </summary>
        Guid Guid { get; } //Not copy while copy operation in pnl and cashflow
        /// <summary>
        /// IsActive must be true for the row to pass if-statement and logical checks.
        /// </summary>
        Boolean IsActive { get; set; } //Should be true while if statement and logical evaluation
        Boolean IsInUse { get; set; }
    }
}
