namespace CalroLio.Bradarex.Library.Views.Controls
{
    // Nothing here yet: ViewModels/Forms/CheckboxField.cs imports this namespace.
}
