/*
 * XAML markup extension that returns the resource named by Text from the Strings resources in
 * Strings.Culture, so attributes get localized text.
 */
using CalroLio.Bradarex.Library.Resources;
using System;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.MarkupExtensions
{
    /// <summary>
    /// Gives the text of the Strings key Text.
    /// </summary>
    public class Translate : IMarkupExtension<string>
    {
        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            // Returns null when no resource has that name; a null Text makes GetString throw.
            return Strings.ResourceManager.GetString(Text, Strings.Culture);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
