namespace Dalrilia.DataAccessLayer
{
    /// <summary>
    /// A reference from one node (SourceNodeId) to another (TargetNodeId).
    /// </summary>
    public interface IDbTable_ReferenceNode : IDbReference
    {
    }
}
