/*
 * An Android browser service whose OpenSystemPreferredAsync returns an already completed task
 * holding true for any uri.
 */
using System;
using System.Threading.Tasks;
using AgreeApp.Logics.Service.Interfaces.Common;
using Microsoft.Maui.ApplicationModel;

namespace AgreeAppMaui.Platforms.Android.Service.Common;

public class BrowserService : IBrowserService
{
    public Task<bool> OpenSystemPreferredAsync(Uri uri) => Task.FromResult(true);
}
