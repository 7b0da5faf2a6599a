/*
 * Goodwill inputs for one share record and source forecast: non-nullable int ids, an inclusion
 * flag, parent and child asset values, child capital and retained earnings, the goodwill value and
 * a GoodwillMonth.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_GoodwillParameter : IDbForecastNodeId
    {
        int ShareRecordNodeID { get; }
        int SourceForecastNodeID { get; }
        bool IsIncluded { get; }
        decimal ParentAssetValue { get; }
        decimal ChildAssetValue { get; }
        decimal GoodwillValue { get; }
        decimal ChildCapitalValue { get; }
        decimal ChildRetainedEarningsValue { get; }
        int GoodwillMonth { get; }
    }
}
