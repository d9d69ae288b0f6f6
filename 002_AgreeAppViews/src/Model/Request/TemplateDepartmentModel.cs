/*
 * Wraps a single department name as a bindable property so a list row can show it.
 */
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;


public class TemplateDepartmentModel : BindableBase
{
    private string _department;
    public string Department
    {
        get => _department;
        set
        {
            SetProperty(ref _department, value);
        }
    }
}
