using System;
using CalroLio.Bradarex.Library;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Resources;
using CalroLio.Bradarex.Library.Themes;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Spaans.Droid
{
    public class App : BradarexApp
    {
        public override string Title => "Spaans";

        public override ImageSource LoginLogo => ImageSource.FromResource("CalroLio.Bradarex.Spaans.Droid.Resources.Images.login_logo.png", typeof(App).Assembly);
        public override ImageSource LoginText => ImageSource.FromResource("CalroLio.Bradarex.Spaans.Droid.Resources.Images.login_text.png", typeof(App).Assembly);
        public override ImageSource LoginLogos => ImageSource.FromResource("CalroLio.Bradarex.Spaans.Droid.Resources.Images.login_logos.png", typeof(App).Assembly);

        public override ImageSource MenuHeader => ImageSource.FromResource("CalroLio.Bradarex.Spaans.Droid.Resources.Images.menu_header.png", typeof(App).Assembly);

        /// <summary>
        /// The website's address, without a trailing slash. BRADAREX_HOST points the app at another
        /// server.
        /// </summary>
        protected override string Host => Environment.GetEnvironmentVariable("BRADAREX_HOST") ?? "https://www.bradarex.example";

        protected override About CreateAboutPageModel()
        {
            return new About(
                new AboutItemGroup(Strings.about_credits_initiative, CreateAboutPageItemModel_Privovex()),
                new AboutItemGroup(Strings.about_credits_cooperation, CreateAboutPageItemModel_MT()),
                new AboutItemGroup(Strings.about_credits_developer, CreateAboutPageItemModel_CalroLio()));
        }

        /// <summary>
        /// Called from the base constructor, before this class's constructor runs. The library theme
        /// and the app's own values go into the live Resources as child dictionaries, which the base
        /// flattens with the app's values winning.
        /// </summary>
        protected override ResourceDictionary CreateResources()
        {
            Resources["base"] = new BradarexTheme();
            Resources["app"] = new ResourceDictionary
            {
                { "colorMain", Color.FromHex("#D32F2F") },
                { "colorMainDark", Color.FromHex("#9A0007") }
            };
            return Resources;
        }
    }
}
