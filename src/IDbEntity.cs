/*
 * Extends the row contract with an optional node link, a loading flag and debug text.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbEntity : IDbTable
    {
        int? NodeId { get; }
        bool IsLoading { get; }

        string ToDebugString();
    }
}
