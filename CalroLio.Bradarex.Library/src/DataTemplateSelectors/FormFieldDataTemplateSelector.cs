using CalroLio.Bradarex.Library.ViewModels.Forms;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.DataTemplateSelectors
{
    /// <summary>
    /// Each form field view model makes the template for its own control.
    /// </summary>
    public class FormFieldDataTemplateSelector : DataTemplateSelector
    {
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            FormField field = (FormField)item;
            return field.GetDataTemplate(field);
        }
    }
}
