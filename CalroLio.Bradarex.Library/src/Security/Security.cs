namespace CalroLio.Bradarex.Library.Security
{
    // Empty: Views/Login.xaml.cs imports this namespace.
}
