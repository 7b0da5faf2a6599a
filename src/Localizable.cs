/*
 * Declares an interface whose implementers expose two read-only string labels.
 */
namespace Dalrilia.DataAccessLayer
{
    public interface Localizable
    {
        string LocalizedLabel { get; }

        string EnglishLabel { get; }
    }
}
