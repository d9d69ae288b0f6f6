// Stand-in for Prism.Behaviors.EventToCommandBehavior (Prism.Maui 9).
using System.Reflection;
using System.Windows.Input;

namespace Prism.Behaviors
{
	/// <summary>Runs <see cref="Command"/> with <see cref="CommandParameter"/> when the element raises the event named <see cref="EventName"/>.</summary>
	public class EventToCommandBehavior : Behavior<VisualElement>
	{
		public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

		public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
		public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
		public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

		VisualElement _element;
		EventInfo _event;
		Delegate _handler;

		protected override void OnAttachedTo(VisualElement bindable)
		{
			base.OnAttachedTo(bindable);
			_element = bindable;
			BindingContext = bindable.BindingContext;
			bindable.BindingContextChanged += OnElementBindingContextChanged;
			_event = bindable.GetType().GetRuntimeEvent(EventName) ?? throw new ArgumentException($"No event '{EventName}' on {bindable.GetType().Name}");
			_handler = GetType().GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(_event.EventHandlerType, this);
			_event.AddEventHandler(bindable, _handler);
		}

		protected override void OnDetachingFrom(VisualElement bindable)
		{
			_event?.RemoveEventHandler(bindable, _handler);
			bindable.BindingContextChanged -= OnElementBindingContextChanged;
			_element = null;
			base.OnDetachingFrom(bindable);
		}

		void OnElementBindingContextChanged(object sender, EventArgs e) => BindingContext = _element?.BindingContext;

		void OnEvent(object sender, EventArgs e)
		{
			// Only CommandParameter reaches the command. Prism's behavior also has
			// EventArgsParameterPath and EventArgsConverter; this stub lacks both, so the event
			// args never reach the command.
			var parameter = CommandParameter;
			if (Command?.CanExecute(parameter) == true)
				Command.Execute(parameter);
		}
	}
}
