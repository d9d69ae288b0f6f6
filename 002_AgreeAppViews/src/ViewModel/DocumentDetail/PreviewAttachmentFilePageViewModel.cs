using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using AgreeApp.Logics.ApiDefinitions.Envelopes;
using AgreeApp.Logics.Service.Interfaces.Envelopes;
using AgreeApp.Views.Model.Envelopes;
using AgreeApp.Views.ViewModel.Bases;
using Prism.Commands;
using Prism.Navigation;

namespace AgreeApp.Views.ViewModel.DocumentDetail;

/// <summary>
/// 添付ファイルプレビュー: one file a signer attached ("KeyAttachmentFile"), fetched with
/// /sp/envelope/signerAttachment/getFileData and kept in the cache folder for showing.
/// </summary>
public class PreviewAttachmentFilePageViewModel : ViewModelBase
{
    private readonly INavigationService _navigationService;
    private readonly IEnvelopeService _envelopeService;
    private string _filePath;

    public PreviewAttachmentFilePageViewModel(INavigationService navigationService, IEnvelopeService envelopeService)
    {
        _navigationService = navigationService;
        _envelopeService = envelopeService;
    }

    public string FilePath
    {
        get => _filePath;
        set
        {
            SetProperty(ref _filePath, value);
            RaisePropertyChanged(nameof(IsPdf));
            RaisePropertyChanged(nameof(IsImage));
        }
    }

    public bool IsPdf => FilePath?.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) == true;

    public bool IsImage => FilePath != null && !IsPdf;

    public DelegateCommand GoBackCommand => new(async () => await _navigationService.PopAsync());

    public override async Task InitializeAsync(INavigationParameters parameters)
    {
        await base.InitializeAsync(parameters);
        var file = parameters.GetValue<AttachmentFileInfoModel>("KeyAttachmentFile");
        Title = file?.FileName;
        ShowBusyCursor();
        var dto = await _envelopeService.GetFileDataSignerAttachment(new EnvelopeFileDataSignerAttachmentRequest
        {
            EnvelopeId = parameters.GetValue<string>("EnvelopeId"), EnvelopeSignerId = file?.EnvelopeSignerIdParent,
            EnvelopeSignerAttachmentInfoId = file?.EnvelopeSignerAttachmentInfoId,
        }, CancellationToken.None);
        HideBusyCursor();
        if (!dto.IsStatusOk || string.IsNullOrEmpty(dto.FileData))
        {
            await ProcessErrorAsync(dto);
            return;
        }
        // The data may come as a data URL ("data:…;base64,…").
        var path = Path.Combine(FileSystem.CacheDirectory, Path.GetFileName(file.FileName));
        await File.WriteAllBytesAsync(path, Convert.FromBase64String(dto.FileData[(dto.FileData.IndexOf(',') + 1)..]));
        FilePath = path;
    }
}
