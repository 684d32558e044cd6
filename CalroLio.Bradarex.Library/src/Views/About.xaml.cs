/*
 * Code-behind for a compiled-XAML view; construction builds its markup-declared content.
 */
using CalroLio.Bradarex.Library.MarkupExtensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class About : View {
		/// <summary>
		/// InitializeComponent loads the XAML, so markup-defined children exist only afterward.
		/// </summary>
		public About() { InitializeComponent(); }
	}
}
