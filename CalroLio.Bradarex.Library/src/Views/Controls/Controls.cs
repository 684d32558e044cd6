namespace CalroLio.Bradarex.Library.Views.Controls
{
    // Empty: ViewModels/Forms/CheckboxField.cs imports this namespace.
}
