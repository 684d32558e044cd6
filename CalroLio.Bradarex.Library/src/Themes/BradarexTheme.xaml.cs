using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalroLio.Bradarex.Library.Exceptions;

namespace CalroLio.Bradarex.Library.Themes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BradarexTheme : ResourceDictionary
    {
        public BradarexTheme()
        {
            try
            {
                InitializeComponent();
                // Runs after InitializeComponent, so it gets the loaded dictionary.
                Base.Init(this);
            }
            catch(Exception exc)
            {
                // Any XAML or Base.Init failure surfaces as BradarexException; the original stays as
                // the inner exception.
                throw new BradarexException("Failed to load the Bradarex Theme", exc);
            }
        }
    }
}
