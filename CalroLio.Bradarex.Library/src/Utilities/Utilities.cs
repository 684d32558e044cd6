namespace CalroLio.Bradarex.Library.Utilities
{
    // Empty: ViewModels/Forms/ListField.cs imports this namespace.
}
