/*
 * Finds the proxy the system would use for a fixed address and returns a WebProxy for it with the
 * current user's credentials, or null when the connection is direct.
 */
using System;
using System.Net;

namespace DS.Console
{
    public static class InternetProxy
    {
        public static WebProxy GetProxy()
        {
            const string url = "http://www.vendor.example/";
            WebProxy webProxy = null;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            string proxyPath = proxy.GetProxy(new Uri(url)).ToString();
            // The default proxy hands back the destination itself when it would not use a proxy,
            // so an equal string means a direct connection.
            if (proxyPath != url)
            {
                webProxy = new WebProxy(proxyPath);
                webProxy.BypassProxyOnLocal = true;
                webProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            return webProxy;
        }
    }
}
