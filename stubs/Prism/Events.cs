// Stand-in for Prism.Events (Prism.Maui 9): event aggregator and PubSubEvent<T>.
namespace Prism.Events
{
	public interface IEventAggregator
	{
		TEvent GetEvent<TEvent>() where TEvent : EventBase, new();
	}

	/// <summary>One instance per event type; UsePrism registers it as the single IEventAggregator.</summary>
	public class EventAggregator : IEventAggregator
	{
		readonly Dictionary<Type, EventBase> _events = new();

		public TEvent GetEvent<TEvent>() where TEvent : EventBase, new()
		{
			lock (_events)
			{
				if (!_events.TryGetValue(typeof(TEvent), out var e))
					_events[typeof(TEvent)] = e = new TEvent();
				return (TEvent)e;
			}
		}
	}

	public abstract class EventBase { }

	public sealed class SubscriptionToken { }

	/// <summary>Subscribers run synchronously on the publishing thread, in subscription order.</summary>
	public class PubSubEvent<TPayload> : EventBase
	{
		readonly List<(SubscriptionToken Token, Action<TPayload> Action)> _subscriptions = new();

		public SubscriptionToken Subscribe(Action<TPayload> action)
		{
			var token = new SubscriptionToken();
			lock (_subscriptions)
				_subscriptions.Add((token, action));
			return token;
		}

		public void Unsubscribe(SubscriptionToken token)
		{
			lock (_subscriptions)
				_subscriptions.RemoveAll(s => s.Token == token);
		}

		public void Unsubscribe(Action<TPayload> action)
		{
			lock (_subscriptions)
				_subscriptions.RemoveAll(s => s.Action == action);
		}

		public void Publish(TPayload payload)
		{
			(SubscriptionToken, Action<TPayload> Action)[] subscribers;
			lock (_subscriptions)
				subscribers = _subscriptions.ToArray();
			foreach (var s in subscribers)
				s.Action(payload);
		}
	}
}
