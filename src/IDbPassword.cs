/*
 * Node-linked row that also exposes a read-only password string.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbPassword : IDbNodeId
    {
        string Password { get; }
    }
}
