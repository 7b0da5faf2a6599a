/*
 * User group on IDbUnique, with its owner held as a Guid.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_UserGroup : IDbUnique
    {
        Guid Owner { get; }
    }
}
