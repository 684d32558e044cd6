/*
 * Builds the settings page entirely in code as one vertical stack of section titles, buttons,
 * value labels and switch rows inside a scroll view. The constructor adds children in display
 * order through small factory methods. Each factory sets its look through a style key resolved as
 * a dynamic resource, and each changing part binds by a string property path to the page's binding
 * context. Because the paths are plain strings, renaming a view model property breaks its binding
 * without a compile error.
 */
using Xamarin.Forms;

using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.Views
{
    /// <summary>
    /// The settings page, built in code: one section per group of settings. The switches have no
    /// text of their own, so each carries the name of the view model property it shows as
    /// StyleId.
    /// </summary>
    public class Settings : View
    {
        public Settings()
        {
            Title = Strings.settings_title;

            // The padding reads the "medium" resource once at construction, while the spacing
            // below follows "small" as a dynamic resource, so only the spacing tracks later
            // resource changes.
            var sections = new StackLayout
            {
                Padding = new Thickness(BradarexApp.Me.GetResource<double>("medium"))
            };
            sections.SetDynamicResource(StackLayout.SpacingProperty, "small");

            sections.Children.Add(createSectionTitle(Strings.settings_account_title));
            sections.Children.Add(createButton(Strings.settings_account_changename_title, "ChangeNicknameCommand"));
            sections.Children.Add(createValue("Nickname"));
            // The email row gets a name label in place of a button, so unlike nickname and
            // password it binds no command; only its value below comes from the binding context.
            sections.Children.Add(createName(Strings.settings_account_changeemail_title));
            sections.Children.Add(createValue("EmailAddress"));
            sections.Children.Add(createButton(Strings.settings_account_changepassword_title, "ChangePasswordCommand"));
            sections.Children.Add(createButton(Strings.settings_account_changelevel_title, "ChangeLevelCommand"));
            sections.Children.Add(createValue("Level"));

            sections.Children.Add(createSectionTitle(Strings.settings_calendar_title));
            sections.Children.Add(createSwitch(Strings.settings_calendar_directtest_title, Strings.settings_calendar_directtest_content, "GoToLatestTestOnStartup"));
            sections.Children.Add(createButton(Strings.settings_calendar_order_title, "ChangeCalendarOrderCommand"));
            sections.Children.Add(createDescription(Strings.settings_calendar_order_content));
            sections.Children.Add(createValue("CalendarOrderText"));

            sections.Children.Add(createSectionTitle(Strings.settings_messages_title));
            sections.Children.Add(createSwitch(Strings.settings_messages_email_title, Strings.settings_messages_email_content, "ReceiveEmails"));
            sections.Children.Add(createSwitch(Strings.settings_messages_notification_title, Strings.settings_messages_notification_content, "ReceiveNotifications"));
            // Sound, vibration and light only matter while notifications are received.
            sections.Children.Add(createSwitch(Strings.settings_messages_notification_sound_title, Strings.settings_messages_notification_sound_content, "NotificationSound", "ReceiveNotifications"));
            sections.Children.Add(createSwitch(Strings.settings_messages_notification_vibration_title, Strings.settings_messages_notification_vibration_content, "NotificationVibration", "ReceiveNotifications"));
            sections.Children.Add(createSwitch(Strings.settings_messages_notification_light_title, Strings.settings_messages_notification_light_content, "NotificationLight", "ReceiveNotifications"));

            sections.Children.Add(createButton(Strings.settings_reset_tutorials_title, "ResetTutorialsCommand"));
            sections.Children.Add(createDescription(Strings.settings_reset_tutorials_description));

            sections.Children.Add(createButton(Strings.settings_stop_account_title, "StopAccountCommand"));
            sections.Children.Add(createDescription(Strings.settings_stop_account_description));

            // The stack sits in a ScrollView so rows past the bottom of the page can still be
            // reached.
            Content = new ScrollView
            {
                Content = sections
            };
        }

        /// <summary>
        /// The three text factories differ only in the style key they set. Because
        /// SetDynamicResource is used, the style is looked up in the resources of the label's
        /// parents and app once it joins the page, and it is reapplied if that resource changes.
        /// </summary>
        private Label createSectionTitle(string text)
        {
            var label = new Label
            {
                Text = text
            };
            label.SetDynamicResource(StyleProperty, "titleLabel");
            return label;
        }

        private Label createName(string text)
        {
            var label = new Label
            {
                Text = text
            };
            label.SetDynamicResource(StyleProperty, "settingNameLabel");
            return label;
        }

        private Label createDescription(string text)
        {
            var label = new Label
            {
                Text = text
            };
            label.SetDynamicResource(StyleProperty, "settingDescriptionLabel");
            return label;
        }

        /// <summary>
        /// The label gets no style and no fixed text. Its Text is bound one way to the given path,
        /// so a non-string property is shown as text through the binding's conversion.
        /// </summary>
        private Label createValue(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// Start keeps the button at its natural width instead of stretching across the stack. The
        /// command is bound by path, so the button runs the command of the binding context named
        /// there.
        /// </summary>
        private OGButton createButton(string text, string commandPath)
        {
            var button = new OGButton
            {
                Text = text,
                HorizontalOptions = LayoutOptions.Start
            };
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// A name and description with a switch beside them; with enabledPath, the row is enabled
        /// only while that property is true.
        /// </summary>
        private Grid createSwitch(string name, string description, string path, string enabledPath = null)
        {
            var nameLabel = createName(name);
            var descriptionLabel = createDescription(description);
            var toggle = new Switch
            {
                StyleId = path,
                VerticalOptions = LayoutOptions.Center
            };
            // TwoWay writes each flip back to the bound property as well as showing its current
            // value.
            toggle.SetBinding(Switch.IsToggledProperty, path, BindingMode.TwoWay);

            // For example, with enabledPath "ReceiveNotifications", turning notifications off sets
            // IsEnabled false on the sound row's name, description and switch together, and
            // turning them on enables all three again.
            if (enabledPath != null)
            {
                nameLabel.SetBinding(IsEnabledProperty, enabledPath);
                descriptionLabel.SetBinding(IsEnabledProperty, enabledPath);
                toggle.SetBinding(IsEnabledProperty, enabledPath);
            }

            // The star column gives the name and description all the width the switch leaves, and
            // the auto column sizes to the switch, so long descriptions wrap instead of pushing it
            // off screen.
            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };
            grid.Children.Add(new StackLayout
            {
                Children = { nameLabel, descriptionLabel }
            }, 0, 0);
            grid.Children.Add(toggle, 1, 0);
            return grid;
        }
    }
}
