// Stand-in for the Unity Ads service. No ad network is reachable here, so every ad fails;
// only a test's own call may set resultForTests to another result.
namespace UnityEngine.Advertisements;

public enum ShowResult { Failed, Finished }

public static class Advertisement {
    public static ShowResult resultForTests = ShowResult.Failed;
    public static void Show(System.Action<ShowResult> resultCallback) => resultCallback(resultForTests);
}
