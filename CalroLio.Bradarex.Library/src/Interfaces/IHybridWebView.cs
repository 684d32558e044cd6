using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Interfaces
{
    /// <summary>
    /// What the platform web view offers to the view model showing a page in it.
    /// </summary>
    public interface IHybridWebView
    {
        Task<string> CSharpToJavascript(string script);

        void HideKeyboard();
    }
}
