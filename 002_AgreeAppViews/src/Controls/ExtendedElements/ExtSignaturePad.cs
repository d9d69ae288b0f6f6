#nullable disable
namespace AgreeApp.Views.Controls.ExtendedElements;

using Pad = Signature.Pad;

/// <summary>
/// SignaturePadのExtensionView
/// </summary>
public partial class ExtSignaturePad : Pad.SignaturePadView
{
}
