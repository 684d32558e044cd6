// Stands in for FFImageLoading.Transformations.TintTransformation: the app only creates one.
namespace FFImageLoading.Transformations
{
    public class TintTransformation
    {
    }
}
