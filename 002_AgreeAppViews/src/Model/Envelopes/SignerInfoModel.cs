namespace AgreeApp.Views.Model.Envelopes
{
    /// <summary>
    /// One signer of an envelope document (DetailListSignersInfoModel.ListSignersInfo).
    /// </summary>
    public class SignerInfoModel
    {
    }
}
