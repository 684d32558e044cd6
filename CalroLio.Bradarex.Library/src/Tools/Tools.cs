namespace CalroLio.Bradarex.Library.Tools
{
    // Nothing here yet: Views/Forms/Form.xaml.cs imports this namespace.
}
