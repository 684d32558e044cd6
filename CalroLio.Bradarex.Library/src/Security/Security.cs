namespace CalroLio.Bradarex.Library.Security
{
    // Nothing here yet: Views/Login.xaml.cs imports this namespace.
}
