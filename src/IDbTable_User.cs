/*
 * User account combining IDbUnique and IDbPassword with a read-only UserType.
 */
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_User : IDbUnique, IDbPassword
    {
        UserType UserType { get; }
    }
}
