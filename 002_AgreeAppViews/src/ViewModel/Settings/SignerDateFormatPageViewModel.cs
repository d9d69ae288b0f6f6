/*
 * Offers one entry per DateFormatType, each labelled with today's date in that format, and keeps
 * the choice in storage under DateTimeFormatConverter.StorageKey. InitializeAsync selects the
 * stored format, or YearMonthDay when none is stored, without saving it. Any later change saves
 * the new type and calls the converter's Initialize with the same storage service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AgreeApp.Logics.Enums;
using AgreeApp.Logics.Service.Interfaces.Common;
using AgreeApp.Logics.Util;
using AgreeApp.Views.Converters;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.Settings;

/// <summary>
/// 署名日付の表示形式: each format is shown as today's date in it. The choice is stored where
/// DateTimeFormatConverter reads it, and the converter reloads so shown dates follow at once.
/// </summary>
public class SignerDateFormatPageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IStorageService _storageService;

    public SignerDateFormatPageViewModel(INavigationService navigationService, IStorageService storageService)
    {
        _navigationService = navigationService;
        _storageService = storageService;
    }

    /// <summary>
    /// Built once when the view model is created, so the labels keep that day's date even if the
    /// page stays open past midnight.
    /// </summary>
    public List<SettingOption<DateFormatType>> DateFormats { get; } = Enum.GetValues<DateFormatType>()
        .Select(type => new SettingOption<DateFormatType>(type, DateTimeUtil.ConvertDateTimeWithFormat(DateTime.Today, type))).ToList();

    private SettingOption<DateFormatType> _selectedDateFormat;
    public SettingOption<DateFormatType> SelectedDateFormat
    {
        get => _selectedDateFormat;
        set
        {
            var previous = _selectedDateFormat;
            // A change from no selection (previous is null) or to no selection is not saved, and
            // the value set by InitializeAsync goes to the field, not through here.
            if (SetProperty(ref _selectedDateFormat, value) && previous != null && value != null)
            {
                _ = SaveAsync(value.Value);
            }
        }
    }

    private DelegateCommand _goBackCommand;
    public DelegateCommand GoBackCommand => _goBackCommand ??= new DelegateCommand(async () => await _navigationService.GoBackAsync());

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        var type = await _storageService.GetAsync<DateFormatType?>(DateTimeFormatConverter.StorageKey) ?? DateFormatType.YearMonthDay;
        // First is used, not FirstOrDefault, because every defined enum value has an entry. A
        // stored number outside the enum matches nothing, and First then throws.
        _selectedDateFormat = DateFormats.First(f => f.Value == type);
        RaisePropertyChanged(nameof(SelectedDateFormat));
    }

    private async Task SaveAsync(DateFormatType type)
    {
        // Saved as the nullable type, the same type InitializeAsync reads. The write is awaited
        // before Initialize runs, so the converter finds the new value.
        await _storageService.SetAsync<DateFormatType?>(DateTimeFormatConverter.StorageKey, type);
        await DateTimeFormatConverter.Instance.Initialize(_storageService);
    }
}
