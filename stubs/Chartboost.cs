// Stand-in of the ChartboostSDK ad plugin: it shows nothing and prints what it would show.
// A click on the interstitial on show (clickInterstitial, the host's `ad` command) raises didClickInterstitial.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
		readonly string nombre;
		CBLocation(string nombre) => this.nombre = nombre;
		public override string ToString() => nombre;
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didClickInterstitial;
		static CBLocation mostrando;

		/// <summary>
		/// Every call counts as shown at once. The SDK puts an ad on screen and can fail to,
		/// reporting that through its own events.
		/// </summary>
		public static void showInterstitial(CBLocation location)
		{
			mostrando = location;
			Console.WriteLine("ad: interstitial at " + location);
		}

		public static void showMoreApps_cydeza() => Console.WriteLine("ad: more apps");

		// el usuario toca el anuncio que esta en pantalla
		public static void clickInterstitial()
		{
			if (mostrando == null) return;
			CBLocation location = mostrando;
			mostrando = null;
			Console.WriteLine("ad: interstitial clicked");
			didClickInterstitial?.Invoke(location);
		}
	}
}
