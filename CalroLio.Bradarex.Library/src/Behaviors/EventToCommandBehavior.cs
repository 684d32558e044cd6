/*
 * Lets XAML run a bound command when a chosen event fires on a VisualElement. On attach it copies
 * the element's binding context and follows later changes, so the command binding resolves against
 * the view model. It then finds the event named EventName by reflection and hooks a delegate built
 * from onEvent; detaching removes both hookups.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.Behaviors
{
    /// <summary>
    /// Executes Command when the attached element raises the event named EventName. The behavior
    /// takes the element's BindingContext, so Command can be bound to the view model.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        private VisualElement element;
        private EventInfo eventInfo;
        private Delegate handler;

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);

            element = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += element_BindingContextChanged;

            // EventName must be set before attaching and must name an event of the element's
            // runtime type; otherwise no event is found and hooking the handler fails.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            // CreateDelegate turns onEvent into the event's own handler type, which works when
            // that type takes a sender and EventArgs-derived arguments, as EventHandler<T> does.
            handler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(onEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            // The same delegate instance that was added is removed here, so the handler really
            // comes off.
            eventInfo.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= element_BindingContextChanged;
            element = null;

            base.OnDetachingFrom(bindable);
        }

        private void element_BindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = element.BindingContext;
        }

        private void onEvent(object sender, EventArgs e)
        {
            // Event arguments are dropped: the command always gets a null parameter.
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }
    }
}
