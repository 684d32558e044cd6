using System;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalroLio.Bradarex.Library.MarkupExtensions
{
    /// <summary>
    /// Gives the image embedded in this library under the resource name Source.
    /// </summary>
    public class ImageResource : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageSource.FromResource(Source, typeof(ImageResource).GetTypeInfo().Assembly);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
