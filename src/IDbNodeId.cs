/*
 * Row contract extended with an optional link to an owning node.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbNodeId : IDbTable
    {
        int? NodeId { get; }
    }
}
