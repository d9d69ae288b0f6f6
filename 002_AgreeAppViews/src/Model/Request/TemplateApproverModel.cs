/*
 * Holds one approver row as bindable properties for a list view: order numbers, contact details
 * and an added status. The status setter refreshes the two properties derived from it. An order
 * number typed as text is checked against a lower bound that depends on whether the row's
 * information is editable.
 */
using AgreeApp.Logics.ApiDefinitions.Template;
using Prism.Mvvm;

namespace AgreeApp.Views.Model.Request;

public class TemplateApproverModel : BindableBase
{
    private int _orderNoUi;
    public int OrderNoUi
    {
        get => _orderNoUi;
        set
        {
            SetProperty(ref _orderNoUi, value);
        }
    }

    private int _orderNoLogic;
    public int OrderNoLogic
    {
        get => _orderNoLogic;
        set
        {
            SetProperty(ref _orderNoLogic, value);
        }
    }

    private string _edittingOrderNoLogic;
    public string EdittingOrderNoLogic
    {
        get => _edittingOrderNoLogic;
        set
        {
            SetProperty(ref _edittingOrderNoLogic, value);
        }
    }
    private string _userId;
    public string UserId
    {
        get => _userId;
        set
        {
            SetProperty(ref _userId, value);
        }
    }

    private string _name;
    public string Name
    {
        get => _name;
        set
        {
            SetProperty(ref _name, value);
        }
    }

    private string _email;
    public string Email
    {
        get => _email;
        set
        {
            SetProperty(ref _email, value);
        }
    }

    private string _department;
    public string Department
    {
        get => _department;
        set
        {
            SetProperty(ref _department, value);
        }
    }

    private ApproverAddedStatus _approverAddedStatus;
    public ApproverAddedStatus ApproverAddedStatus
    {
        get => _approverAddedStatus;
        set
        {
            // SetProperty returns true only when the value changed, so the icon and label refresh
            // only then.
            if (SetProperty(ref _approverAddedStatus, value))
            {
                RaisePropertyChanged(nameof(VisibleIconAdd));
                RaisePropertyChanged(nameof(AddedStatus));
            }
        }
    }

    private bool _isVisibleLineSeparator;
    public bool IsVisibleLineSeparator
    {
        get => _isVisibleLineSeparator;
        set
        {
            SetProperty(ref _isVisibleLineSeparator, value);
        }
    }

    private bool _visibleSortIcon;
    public bool VisibleSortIcon
    {
        get => _visibleSortIcon;
        set
        {
            SetProperty(ref _visibleSortIcon, value);
        }
    }

    private bool _readyToDelete;
    public bool ReadyToDelete
    {
        get => _readyToDelete;
        set
        {
            SetProperty(ref _readyToDelete, value);
        }
    }

    private bool _isEditting;
    public bool IsEditting
    {
        get => _isEditting;
        set
        {
            SetProperty(ref _isEditting, value);
        }
    }
    /// <summary>
    /// True for every status except None.
    /// </summary>
    public bool VisibleIconAdd => ApproverAddedStatus != ApproverAddedStatus.None;
    public string AddedStatus
    {
        get
        {
            // Starts empty, so None or any value without a case gives an empty label.
            string addedStatus = string.Empty;
            switch (ApproverAddedStatus)
            {
                case ApproverAddedStatus.Added:
                    addedStatus = AppResources.SettingApprover_Added;
                    break;
                case ApproverAddedStatus.NotAdded:
                    addedStatus = AppResources.SettingApprover_ButtonAdd;
                    break;
                case ApproverAddedStatus.NotReplaced:
                    addedStatus = AppResources.SettingApprover_BtnReplace;
                    break;
            }
            return addedStatus;
        }
    }

    /// <summary>
    /// Starts true, so a row counts as editable until told otherwise, and that selects the stricter
    /// bound in the check below.
    /// </summary>
    private bool _canEditInfomation = true;

    /// <summary>
    /// Check  <see cref="ApproverDAO.IsApproverEntryAllowed"/>
    /// </summary>
    public bool CanEditInfomation
    {
        get => _canEditInfomation;
        set
        {
            SetProperty(ref _canEditInfomation, value);
        }
    }

    /// <summary>
    /// Parses the typed text as an unsigned 16-bit number, so empty, null, negative, fractional or
    /// above-65535 text fails. Editable rows must reach the larger of 1 and the start index; other
    /// rows need only 1. Example: with start index 3, the text "2" fails when the row is editable
    /// and passes when it is not, and the text "0" always fails.
    /// </summary>
    public bool ValidateOrderNoLogicWithIndexStart(int indexStartForApproverAdded)
    {
        return ushort.TryParse(EdittingOrderNoLogic, out ushort orderValue)
            && orderValue >= (CanEditInfomation ? Math.Max(1, indexStartForApproverAdded) : 1);
    }
}
