/*
 * Node-linked row pairing optional source and target node ids with a selection flag.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbReference : IDbNodeId
    {
        int? SourceNodeId { get; }
        int? TargetNodeId { get; }
        bool IsSelected { get; }
    }
}
