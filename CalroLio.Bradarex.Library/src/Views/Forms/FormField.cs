/*
 * Builds a field's title, explanation and tappable text as labels bound by property name to the
 * field view model, so an instance shows data only once that view model is its binding context.
 * The constructor lays out the title and explanation. The field's control is added afterwards by
 * one call to SetControl, which also decides whether the text label joins it.
 */
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Views.Forms
{
    /// <summary>
    /// Wraps the control of one form field (made by the field's view model) with the field's title
    /// and explanation. The field's text, when it has one, goes beside the control and opens the
    /// field's website when tapped.
    /// </summary>
    public class FormField : Control
    {
        private readonly StackLayout layout;
        /// <summary>
        /// Built and bound in the constructor, but placed only by SetControl when hasText is true;
        /// otherwise it is never shown.
        /// </summary>
        private readonly Label text;

        public FormField()
        {
            Label title = new Label();
            title.SetDynamicResource( StyleProperty, "formTitleLabel" );
            title.SetBinding( Label.TextProperty, nameof( ViewModels.Forms.FormField.Title ) );

            Label explanation = new Label();
            explanation.SetDynamicResource( Label.FontSizeProperty, "fontSize_small" );
            explanation.SetDynamicResource( Label.TextColorProperty, "colorTextInactive" );
            explanation.SetBinding( Label.TextProperty, nameof( ViewModels.Forms.FormField.Explanation ) );
            explanation.SetBinding( IsVisibleProperty, nameof( ViewModels.Forms.FormField.HasExplanation ) );

            text = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.Center };
            text.SetBinding( Label.TextProperty, nameof( ViewModels.Forms.FormField.Text ) );
            // Underlined only while HasUrl is true; the tap command below is bound whether or not
            // HasUrl is true.
            DataTrigger link = new DataTrigger( typeof( Label ) ) { Binding = new Binding( nameof( ViewModels.Forms.FormField.HasUrl ) ), Value = true };
            link.Setters.Add( new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline } );
            text.Triggers.Add( link );
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.SetBinding( TapGestureRecognizer.CommandProperty, nameof( ViewModels.Forms.FormField.TappedCommand ) );
            text.GestureRecognizers.Add( tap );

            layout = new StackLayout { Children = { title, explanation } };
            layout.SetDynamicResource( StackLayout.SpacingProperty, "small" );
            Content = layout;
        }

        /// <summary>
        /// Appends below the explanation. With hasText, the control and the text share a horizontal
        /// row, and the text fills the width the control leaves.
        /// </summary>
        public void SetControl( Xamarin.Forms.View control, bool hasText )
        {
            if( hasText )
            {
                StackLayout row = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { control, text } };
                row.SetDynamicResource( StackLayout.SpacingProperty, "small" );
                layout.Children.Add( row );
            }
            else
            {
                layout.Children.Add( control );
            }
        }
    }
}
