/*
 * Opens a URI with the system-preferred browser and returns a bool result.
 */
using System;
using System.Threading.Tasks;

namespace AgreeApp.Logics.Service.Interfaces.Common
{
    public interface IBrowserService
    {
        Task<bool> OpenSystemPreferredAsync(Uri uri);
    }
}
