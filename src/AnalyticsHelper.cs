/*
 * Holds analytics event names as string constants, each constant's value equal to its own name.
 */
namespace RayTrace
{
    /// <summary>
    /// Names of the analytics events.
    /// </summary>
    public static class AnalyticsHelper
    {
        public const string HintUsed = "HintUsed";
        public const string ShowBoxes = "ShowBoxes";
        public const string ShowLevels = "ShowLevels";
        public const string RateOk = "RateOk";
        public const string RateLater = "RateLater";
        public const string RateDontAsk = "RateDontAsk";
    }
}
