/*
 * Node contract with a settable nullable Id and a read-only NodeType.
 */
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbNode
    {
        int? Id { get; set; }
        NodeType NodeType { get; }
    }
}
