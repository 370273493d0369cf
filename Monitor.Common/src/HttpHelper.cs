/*
 * Resolves a relative or absolute URI against a base using System.Uri rules: an absolute second
 * argument replaces the base, and a relative one is merged into the base path. An invalid base
 * string throws UriFormatException.
 */
using System;

namespace Monitor.Common
{
    public class HttpHelper
    {
        public static Uri CombineUri(string baseUri, string relativeOrAbsoluteUri)
        {
            Uri baseUri1 = new Uri(baseUri);
            Uri requestUri = new Uri(baseUri1, relativeOrAbsoluteUri);
            return requestUri;
        }

        public static string CombineUriToString(string baseUri, string relativeOrAbsoluteUri)
        {
            Uri baseUri1 = new Uri(baseUri);
            Uri requestUri = new Uri(baseUri1, relativeOrAbsoluteUri);
            return requestUri.ToString();
        }
    }
}
