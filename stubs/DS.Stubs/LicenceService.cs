// Stand-in for the vendor's licence web service (not in this repository). It answers the SOAP
// calls of the console's DSEWebSvc.Activator at the activatorServiceUrl of the config. Being a
// licence server it refuses every licence, registration and activation. GetLink answers from
// site/links.txt, and the files of site/ (the version file among them) are served as they are.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace DS.Stubs
{
    public sealed class LicenceService : IDisposable
    {
        private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Tempuri = "http://tempuri.org/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site");

        public Uri Url { get; private set; }

        public static LicenceService Start()
        {
            LicenceService service = new LicenceService();
            service.Url = new Uri(ConfigurationManager.AppSettings["activatorServiceUrl"]);
            service._listener.Prefixes.Add(service.Url.GetLeftPart(UriPartial.Authority) + "/");
            service._listener.Start();
            new Thread(service.serve) { IsBackground = true }.Start();
            return service;
        }

        private void serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    answer(context);
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void answer(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            byte[] body;
            if (context.Request.HttpMethod == "POST")
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                XmlElement call = (XmlElement)request.GetElementsByTagName("Body", Soap)[0].FirstChild;
                string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body><{0}Response xmlns=\"" + Tempuri + "\"><{0}Result>{1}</{0}Result></{0}Response></soap:Body></soap:Envelope>";
                body = Encoding.UTF8.GetBytes(string.Format(envelope, call.LocalName, System.Security.SecurityElement.Escape(result(call))));
                response.ContentType = "text/xml; charset=utf-8";
            }
            else
            {
                string file = Path.Combine(_site, Path.GetFileName(context.Request.Url.AbsolutePath));
                if (!File.Exists(file))
                {
                    response.StatusCode = 404;
                    return;
                }
                body = File.ReadAllBytes(file);
                response.ContentType = file.EndsWith(".xml") ? "text/xml" : "text/html";
            }
            response.OutputStream.Write(body, 0, body.Length);
        }

        private string result(XmlElement call)
        {
            switch (call.LocalName)
            {
                case "GetLink":
                    string description = call["description", Tempuri].InnerText;
                    string link;
                    return links().TryGetValue(description, out link) ? new Uri(Url, link).ToString() : "Error: There is no link named " + description + ".";
                case "ValidateLicense":
                    return "Error: The licence service stand-in validates no licence, so activation code " + call["activationCode", Tempuri].InnerText + " is not valid here.";
                case "RegisterUser":
                    return "Error: The licence service stand-in registers no one, so " + call["email", Tempuri].InnerText + " gets no activation code.";
                case "ActivateAgent":
                    return "Error: The licence service stand-in activates no agent, so machine " + call["machineID", Tempuri].InnerText + " stays inactive.";
            }
            return "Error: Unknown call " + call.LocalName + ".";
        }

        /// <summary>
        /// The links of site/links.txt, one "Name=address" a line, each address relative to this
        /// service.
        /// </summary>
        private Dictionary<string, string> links()
        {
            Dictionary<string, string> links = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(_site, "links.txt")))
            {
                string[] parts = line.Split(new char[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    links[parts[0].Trim()] = parts[1].Trim();
                }
            }
            return links;
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
