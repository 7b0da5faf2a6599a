namespace Dalrilia.Common
{
    public static class AppInfo
    {
        /// <summary>
        /// The locale name English labels are stored under.
        /// </summary>
        public static readonly string EnglishLocal = "en-GB";
    }
}
