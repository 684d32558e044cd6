namespace CalroLio.Bradarex.Library.Tools
{
    // Empty: Views/Forms/Form.xaml.cs imports this namespace.
}
