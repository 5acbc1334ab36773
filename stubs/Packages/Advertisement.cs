// Stand-in for Unity Ads (an ad service, not rebuilt and not its code): no video ad plays here, so
// isShowing stays false unless a test's own call sets it.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isShowing;
    }
}
