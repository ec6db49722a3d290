using System;
using System.Net;

namespace DS.Console
{
    public static class InternetProxy
    {
        public static WebProxy GetProxy()
        {
            const string filePath = "http://www.vendor.example/";
            WebProxy model = null;
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            string proxyPath = proxy.GetProxy(new Uri(filePath)).ToString();
            // GetProxy returns the target URI itself when no proxy applies, so a differing string
            // means a proxy is configured; otherwise null is returned.
            if (proxyPath != filePath)
            {
                model = new WebProxy(proxyPath);
                model.BypassProxyOnLocal = true;
                // Uses the logged-on user's credentials for proxy authentication.
                model.Credentials = CredentialCache.DefaultCredentials;
            }
            return model;
        }
    }
}
