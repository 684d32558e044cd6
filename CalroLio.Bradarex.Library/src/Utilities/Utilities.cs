namespace CalroLio.Bradarex.Library.Utilities
{
    // Nothing here yet: ViewModels/Forms/ListField.cs imports this namespace.
}
