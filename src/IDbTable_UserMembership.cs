/*
 * Membership row pairing a nullable user node with a nullable user group node.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_UserMembership : IDbUnique
    {
        Int32? UserNodeId { get; }
        Int32? UserGroupNodeId { get; }
    }
}
