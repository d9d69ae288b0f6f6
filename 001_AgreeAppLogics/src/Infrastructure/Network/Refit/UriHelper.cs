/*
 * Tags URIs with a parallel index stored in the query parameter named by ParallelKey, reads it
 * back and strips it again. Adding and removing parse the query with HttpUtility.ParseQueryString
 * and rebuild the URI from its path part, so they need absolute URIs.
 */
using System;
using System.Linq;
using System.Web;

namespace AgreeApp.Logics.Infrastructure.Network.Refit
{
    public static class UriHelper
    {
        public const string ParallelKey = "AgreeApp.Logics.Infrastructure.Networking.Refit.ParallelKey";

        public static Uri RemoveParallelIndexIfExisted(Uri uri)
        {
            return RemoveQueryStringByKey(uri, ParallelKey);
        }

        public static Uri AddParallelIndexIfNotExisted(Uri uri, int parallelIndex)
        {
            var queryString = HttpUtility.ParseQueryString(uri.Query);
            // An index already present is kept, even if it differs from parallelIndex.
            if (queryString.AllKeys.Contains(ParallelKey))
                return uri;
            queryString.Add(ParallelKey, parallelIndex.ToString());

            // The scheme, host and path are kept, but any fragment is dropped. The query is
            // re-encoded, so path?a=1 with index 3 becomes path?a=1&{ParallelKey}=3.
            var path = uri.GetLeftPart(UriPartial.Path);

            return new Uri(queryString.Count > 0 ? $"{path}?{queryString}" : $"{path}");
        }

        public static int GetParallelIndexFromQueryString(Uri uri)
        {
            try
            {
                // A missing key gives null and int.Parse throws; the same happens for text like
                // "x" or "1,2" from a repeated key. All of these return 0, so a missing index and
                // index 0 look alike.
                return int.Parse(GetQueryValueByKey(uri, ParallelKey));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static Uri RemoveQueryStringByKey(Uri uri, string key)
        {
            var queryString = HttpUtility.ParseQueryString(uri.Query);

            if (!queryString.AllKeys.Contains(key))
            {
                return uri;
            }

            // Remove drops every value stored under the key; with nothing left, the URI is rebuilt
            // without a '?'.
            queryString.Remove(key);

            var path = uri.GetLeftPart(UriPartial.Path);

            return new Uri(queryString.Count > 0 ? $"{path}?{queryString}" : $"{path}");
        }

        public static string GetQueryValueByKey(Uri uri, string key)
        {
            try
            {
                return HttpUtility.ParseQueryString(uri.Query)[key];
            }
            catch (Exception)
            {
                // Also reached for a relative uri, since Uri.Query throws for it.
                return null;
            }
        }
    }
}
