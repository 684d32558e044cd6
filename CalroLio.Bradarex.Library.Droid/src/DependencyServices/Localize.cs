using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Models;

[assembly: Xamarin.Forms.Dependency(typeof(global::CalroLio.Bradarex.Library.Droid.DependencyServices.Localize))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class Localize : Interfaces.DependencyServices.ILocalize
    {
        public void SetLocale(CultureInfo cultureInfo)
        {
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        public CultureInfo GetCurrentCultureInfo()
        {
			string netLanguage = "en";

			// Java locale strings use underscores, like "en_US", which become "en-US" for .NET.
			var androidLocale = Java.Util.Locale.Default; // Gets instance of current culture - could be en_US
			var key = androidLocale.ToString();
			// Results are cached by the raw Java locale string, so each locale is resolved only
			// once.
			if (cultureInfos.ContainsKey(key))
			{
				return cultureInfos[key];
			}
			netLanguage = AndroidToDotnetLanguage(key.Replace("_", "-"));
			
			CultureInfo ci = null;
			try
			{
				ci = new CultureInfo(netLanguage);
			}
			catch (CultureNotFoundException)
			{
				// Check for the basic language codes (i.e. "en")
				var fallback = ToDotnetFallbackLanguage(new PlatformCulture(netLanguage));
				try
				{
					ci = new CultureInfo(fallback);
				}
				catch (CultureNotFoundException)
				{
					ci = new CultureInfo("en");
				}
			}

			// Only the raw locale key is added here, and the lookup above skips this line when the
			// key is already cached, so the same key is never added twice.
			cultureInfos.Add(key, ci);
			return ci;
		}

		private readonly Dictionary<string, CultureInfo> cultureInfos = new Dictionary<string, CultureInfo>();

		string AndroidToDotnetLanguage(string androidLanguage)
		{
			var netLanguage = androidLanguage;
			
			//certain languages need to be converted to CultureInfo equivalent
			switch (androidLanguage)
			{
				case "ms-BN":   // "Malaysian (Brunei)" not supported .NET culture
				case "ms-MY":   // "Malaysian (Malaysia)" not supported .NET culture
				case "ms-SG":   // "Malaysian (Singapore)" not supported .NET culture
					netLanguage = "ms"; // closest supported
					break;
				case "in-ID":  // "Indonesian (Indonesia)" has different code in  .NET
					netLanguage = "id-ID"; // correct code for .NET
					break;
				case "gsw-CH":  // "Schwiizertüütsch (Swiss German)" not supported .NET culture
					netLanguage = "de-CH"; // closest supported
					break;
			}
			return netLanguage;
		}

		string ToDotnetFallbackLanguage(PlatformCulture platCulture)
		{
			// Only the language part of the culture is used, so "fr-XX" becomes "fr".
			var netLanguage = platCulture.LanguageCode; // use the first part of the identifier (two chars, usually);
			
			switch (platCulture.LanguageCode)
			{
				case "gsw":
					netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
					break;
			}
			return netLanguage;
		}
    }
}
