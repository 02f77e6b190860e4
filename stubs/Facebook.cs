// Stand-in for the Facebook SDK (Facebook.Unity): the game's CFacebookAds only imports the namespace, so it holds
// just the SDK's entry class, with nothing the game calls.
namespace Facebook.Unity
{
    public static class FB
    {
    }
}
