// Stand-in for the Unity Ads service (UnityEngine.Advertisements): always ready; it logs and counts the
// ads shown and keeps whether its banner is shown. No ad is fetched or drawn.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static int shown;

		public static bool IsReady()
		{
			return true;
		}

		public static void Show()
		{
			shown++;
			Debug.Log("Unity ad shown");
		}

		public static class Banner
		{
			public static bool visible;

			public static void Show()
			{
				visible = true;
				Debug.Log("Banner shown");
			}

			public static void Hide()
			{
				visible = false;
			}
		}
	}
}
