// Stand-in for the StartApp ad SDK: no network and no real ads. An ad loaded is ready until it is
// shown; each ad shown is counted for the host.
namespace StartApp
{
	public static class StartAppWrapper
	{
		public static bool adReady { get; internal set; }
		public static int adsShown { get; internal set; }

		public static void loadAd()
		{
			adReady = true;
		}

		/// <summary>Shows the ready ad, if there is one, and uses it up.</summary>
		public static void showAd()
		{
			if (adReady)
			{
				adReady = false;
				adsShown++;
			}
		}

		/// <summary>Shows a ready ad and answers true; with none ready answers false.</summary>
		public static bool onBackPressed(string gameObjectName)
		{
			if (!adReady)
				return false;
			showAd();
			return true;
		}
	}
}
