using System.Windows.Input;
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// Shows Html in the platform's web view. The page talks to the app through bradarexApp(data),
    /// which the renderer passes to InvokeAction; the app talks to the page through Functions,
    /// which the renderer sets to itself.
    /// </summary>
    public class HybridWebView : Xamarin.Forms.View
    {
        public static readonly BindableProperty HtmlProperty = BindableProperty.Create( nameof( Html ), typeof( string ), typeof( HybridWebView ), default( string ) );

        public static readonly BindableProperty JavascriptToCSharpProperty = BindableProperty.Create( nameof( JavascriptToCSharp ), typeof( ICommand ), typeof( HybridWebView ), default( ICommand ) );

        /// <summary>
        /// TwoWay by default, so the value the renderer sets flows back to the view model.
        /// </summary>
        public static readonly BindableProperty FunctionsProperty = BindableProperty.Create( nameof( Functions ), typeof( IHybridWebView ), typeof( HybridWebView ), default( IHybridWebView ), BindingMode.TwoWay );

        public string Html
        {
            get => (string)GetValue( HtmlProperty );
            set => SetValue( HtmlProperty, value );
        }

        public ICommand JavascriptToCSharp
        {
            get => (ICommand)GetValue( JavascriptToCSharpProperty );
            set => SetValue( JavascriptToCSharpProperty, value );
        }

        public IHybridWebView Functions
        {
            get => (IHybridWebView)GetValue( FunctionsProperty );
            set => SetValue( FunctionsProperty, value );
        }

        public void InvokeAction( string data )
        {
            if( JavascriptToCSharp != null && JavascriptToCSharp.CanExecute( data ) )
            {
                JavascriptToCSharp.Execute( data );
            }
        }
    }
}
