// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ads are fetched; every placement is
// ready once Initialize was given a game id, and a shown ad is written to the console.
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        public static bool isInitialized;
        // The player's outcome for the next video shown with ShowOptions: the example and the tests choose it.
        public static ShowResult nextResult = ShowResult.Finished;

        public static void Initialize (string gameId, bool testMode) {
            if (isInitialized || string.IsNullOrEmpty (gameId))
                return;
            isInitialized = true;
            Debug.Log ("Unity Ads initialised for game " + gameId + ", test mode " + testMode);
        }

        public static bool IsReady (string placementId = null) {
            return isInitialized;
        }

        public static void Show (string placementId = "default", ShowOptions options = null) {
            Debug.Log ("Unity Ads shows placement " + placementId);
            if (options == null)
                return;
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            options.resultCallback (result);
        }

        public static class Banner {
            public static void Show (string placementId) {
                Debug.Log ("Unity Ads shows the banner " + placementId);
            }
        }
    }
}
