namespace CalroLio.Bradarex.Library.ViewModels.Converters
{
    // Nothing here yet: ViewModels/Forms/ListField.cs and StringField.cs imports this namespace.
}
