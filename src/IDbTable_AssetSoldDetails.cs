/*
 * Forecast-linked row holding a sale type, a decimal amount, a period index and a credit day
 * count, all read-only.
 */
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_AssetSoldDetails : IDbForecastNodeId
    {
        // Asset Sold Details Data Members
        AssetSoldType AssetSoldType { get; }
        decimal AssetSoldAmount { get; }
        int AssetSoldPeriodIndex { get; }
        int AssetSoldDaysCredit { get; }
    }
}
