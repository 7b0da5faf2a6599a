/*
 * Links a forecast to a nullable user node or user group node, with an OwnerFlag.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ForecastUser : IDbForecastNodeId
    {
        Int32? UserNodeId { get; }
        Int32? UserGroupNodeId { get; }
        Boolean OwnerFlag { get; }
    }
}
