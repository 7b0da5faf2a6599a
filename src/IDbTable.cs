/*
 * Root row contract: a single nullable Id with a public setter.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable
    {
        int? Id { get; set; }
    }
}
