/*
 * Template registration call that posts to an envelope path and is grouped under ILongTimeApi
 * rather than in ITemplateApi.
 */
using AgreeApp.Logics.Infrastructure.Network.Base;
using Refit;
using System.Threading;
using System.Threading.Tasks;

namespace AgreeApp.Logics.ApiDefinitions.Template;

public interface ITemplateRegistForSpApi : ILongTimeApi
{
    [Post("/sp/envelope/templateRegist")]
    Task<IApiResponse<TemplateRegistResponse>> RegistTemplate([Body] TemplateRegistRequest body, CancellationToken cancellationToken);
}
