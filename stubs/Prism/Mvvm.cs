// Stand-in for Prism.Mvvm, Prism.Commands, Prism.AppModel and Prism.IActiveAware (Prism.Maui 9).
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Prism.Ioc;

namespace Prism
{
	public interface IActiveAware
	{
		bool IsActive { get; set; }
		event EventHandler IsActiveChanged;
	}
}

namespace Prism.AppModel
{
	public interface IPageLifecycleAware
	{
		void OnAppearing();
		void OnDisappearing();
	}

	public interface IApplicationLifecycleAware
	{
		void OnResume();
		void OnSleep();
	}
}

namespace Prism.Mvvm
{
	public abstract class BindableBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) =>
			SetProperty(ref storage, value, null, propertyName);

		protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
		{
			if (EqualityComparer<T>.Default.Equals(storage, value))
				return false;
			storage = value;
			onChanged?.Invoke();
			RaisePropertyChanged(propertyName);
			return true;
		}

		protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
			OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

		protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
	}

	public static class ViewModelLocator
	{
		/// <summary>True: a view with no BindingContext gets the view model registered for its type, built by the container.</summary>
		public static readonly BindableProperty AutowireViewModelProperty =
			BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null, propertyChanged: OnAutowireChanged);

		public static bool? GetAutowireViewModel(BindableObject view) => (bool?)view.GetValue(AutowireViewModelProperty);
		public static void SetAutowireViewModel(BindableObject view, bool? value) => view.SetValue(AutowireViewModelProperty, value);

		static void OnAutowireChanged(BindableObject view, object oldValue, object newValue)
		{
			// Only a view model registered for the view's type is found here; Prism also finds one
			// by its naming convention when none is registered.
			if (newValue is true && view.BindingContext == null && ContainerLocator.Container is PrismContainer c
				&& c.CreateViewModelFor(view.GetType()) is { } vm)
				view.BindingContext = vm;
		}
	}
}

namespace Prism.Commands
{
	/// <summary>
	/// CanExecute is always true and CanExecuteChanged is never raised here; Prism's
	/// DelegateCommand also takes a canExecute delegate and raises the event from
	/// RaiseCanExecuteChanged.
	/// </summary>
	public class DelegateCommand(Action execute) : ICommand
	{
		public event EventHandler CanExecuteChanged;
		public bool CanExecute() => true;
		public void Execute() => execute();
		bool ICommand.CanExecute(object parameter) => CanExecute();
		void ICommand.Execute(object parameter) => Execute();
	}

	public class DelegateCommand<T>(Action<T> execute) : ICommand
	{
		public event EventHandler CanExecuteChanged;
		public bool CanExecute(T parameter) => true;
		public void Execute(T parameter) => execute(parameter);
		bool ICommand.CanExecute(object parameter) => true;
		void ICommand.Execute(object parameter) => execute(parameter is null ? default : (T)parameter);
	}
}
