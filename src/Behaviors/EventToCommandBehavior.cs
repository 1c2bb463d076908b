/*
 * Bridges a view event to an ICommand: on attach, reflection finds the event named by EventName on
 * the view's runtime type and subscribes a delegate bound to OnEvent, and detaching removes that
 * same delegate. The event's arguments are discarded and the command always runs with a null
 * parameter.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using AnimalTrace.Behaviors.Base;
using Xamarin.Forms;

namespace AnimalTrace.Behaviors
{
    /// <summary>
    /// 연결된 뷰의 EventName 이벤트가 발생하면 Command 를 실행한다.
    /// </summary>
    public class EventToCommandBehavior : BindableBehavior<View>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        EventInfo eventInfo;
        Delegate eventHandler;

        public string EventName
        {
            get { return (string)GetValue(EventNameProperty); }
            set { SetValue(EventNameProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        protected override void OnAttachedTo(View visualElement)
        {
            base.OnAttachedTo(visualElement);

            // The event is looked up once, at attach time, so EventName must already be set and
            // must name a public event of the view; changing it later does not move the
            // subscription.
            eventInfo = visualElement.GetType().GetRuntimeEvent(EventName);
            eventHandler = typeof(EventToCommandBehavior).GetTypeInfo().GetDeclaredMethod(nameof(OnEvent))
                .CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(visualElement, eventHandler);
        }

        protected override void OnDetachingFrom(View view)
        {
            // Removal needs the exact delegate instance created in OnAttachedTo.
            eventInfo.RemoveEventHandler(view, eventHandler);
            base.OnDetachingFrom(view);
        }

        void OnEvent(object sender, object e)
        {
            if (Command != null && Command.CanExecute(null))
                Command.Execute(null);
        }
    }
}
