// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): nothing is shown or paid.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	// Stand-in for Unity Ads: ready once initialised; a shown video counts as watched to the end.
	public static class Advertisement
	{
		internal static bool initialized;

		public static void Initialize(string gameId) { initialized = true; }

		public static bool IsReady(string placementId) { return initialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			System.Console.WriteLine("Unity Ads: video " + placementId + " shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
