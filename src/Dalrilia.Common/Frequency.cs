namespace Dalrilia.Common
{
    /// <summary>
    /// How periods are grouped: a year holds 12 period indexes.
    /// </summary>
    public enum Frequency
    {
        Month,
        Quarter,
        Year,
        Period,
        Day,
    }
}
