using Prism.Events;

namespace AgreeApp.Logics.Service.Interfaces.MenuTablet;

/// <summary>
/// Message for the tablet flyout menu to update itself.
/// </summary>
public class MenuTabletEvent : PubSubEvent<string>
{
}
