/*
 * Adds an optional forecast node link to the node-linked row contract.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbForecastNodeId : IDbNodeId
    {
        int? ForecastNodeId { get; }
    }
}
