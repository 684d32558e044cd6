namespace CalroLio.Bradarex.Library.ViewModels.Converters
{
    // Empty: ViewModels/Forms/ListField.cs and StringField.cs import this namespace.
}
