/*
 * Manages a stored activation code and calls a remote web service for links, license checks and
 * registration. The constructor makes sure the activation directory and file exist, so that
 * GetActivationCode and SaveActivationCode can read and overwrite the file's single line.
 * RegisterUser stores the code the service returns, and ValidateLicense later sends that stored
 * code back. UpdatesAvailable asks GetLink for the latest-version URL, reads a version from the
 * XML there and compares it with the running assembly's version. Service failures come back as
 * returned text, while file errors are logged and rethrown.
 */
using System;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.Xml;
using DS.Console.DSEWebSvc;
using DS.Contracts;

namespace DS.Console
{
    public class ConsoleManager
    {
        /// <summary>
        /// Both paths sit under the common application data folder, and the file keeps the
        /// activation code on its first line.
        /// </summary>
        string _activationFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Laneware\key.txt";
        string _activationDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Laneware";

        public ConsoleManager()
        {
            // This runs before any read, so GetActivationCode does not fail on a missing file.
            createActivationCodeFile();
        }

        private void createActivationCodeFile()
        {
            //first does the activation dir exist?, creating if not
            if (!Directory.Exists(_activationDir))
            {
                Directory.CreateDirectory(_activationDir);
            }

            //then does the activation file exist, creating is not
            if (!File.Exists(_activationFile))
            {
                // File.Create leaves the new file empty and open, so closing it frees the handle
                // for the later reader and writer.
                FileStream fs = File.Create(_activationFile);
                fs.Close();
                fs.Dispose();
            }

        }

        public bool UpdatesAvailable()
        {
            bool result = false;

            Version latest = getLatestVersion();
            if(latest == null)
            {
                return result;
            }

            Version current = Assembly.GetExecutingAssembly().GetName().Version;

            if(current.CompareTo(latest) <0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns null unless the response's root element is app and some text under a version
        /// element parses. If there are several such values, the last one wins.
        /// </summary>
        private Version getLatestVersion()
        {
            Version result = null;         

            HttpWebResponse response = null;
            Stream receiveStream = null;
            XmlTextReader reader =null;
            try
            {
                // If GetLink returns its error text instead of a URL, creating the request throws
                // and the catch below leaves the result null.
                string latestUrl = GetLink(Links.LatestVersion);
                WebProxy proxy = InternetProxy.GetProxy();
                WebRequest request = WebRequest.Create(latestUrl);
                request.Proxy = proxy;
                response = (HttpWebResponse)request.GetResponse();
                receiveStream = response.GetResponseStream();

                reader = new XmlTextReader(receiveStream);
                reader.MoveToContent();
                string elementName = "";

                //check to see if its an app node if it is read on otherwise exit
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "app"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            elementName = reader.Name;
                        }
                        else
                        {
                            //if elementnode is text
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                //check for version node
                                switch (elementName)
                                {
                                    case "version":
                                        // A malformed value throws here; the catch logs it, and
                                        // result keeps any value it already had.
                                        result =  new Version(reader.Value);
                                        break;
                                }
                            }
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString(), LogLevel.Error);
            }

            finally
            {
                // Each object is null-checked because the exception may come before it was
                // assigned.
                if (response != null)
                {
                    response.Close();
                }
                if (receiveStream != null)
                {
                    receiveStream.Close();
                }
                if (reader != null)
                {
                    reader.Close();
                }

            }

            return result;
        }

        /// <summary>
        /// Sends the enum member's name to the service. On failure it returns the default error
        /// text with the exception message appended, instead of throwing.
        /// </summary>
        public string GetLink(Links link)
        {
            DSEWebSvc.Activator act = new DSEWebSvc.Activator();
            act.Proxy = InternetProxy.GetProxy();
            string results = "Error: Unable to connect to remote web service. Please make sure you are connected to the internet. ";

            try
            {
                results = act.GetLink(link.ToString());
            }
            catch (Exception e)
            {
                Logger.Log(e.Message, LogLevel.Error);
                results += e.Message;
            }
            return results;
            
        }

        /// <summary>
        /// Returns an empty string both when no code is stored and when the service reply has no
        /// Error: marker. Otherwise it returns the reply without that marker, or the connection
        /// message plus the exception text.
        /// </summary>
        public string ValidateLicense()
        {
            string code = GetActivationCode();

            // An empty file makes ReadLine return null, which also ends up here.
            if (string.IsNullOrEmpty(code))
            {
                return "";
            }

            DSEWebSvc.Activator act = new DSEWebSvc.Activator();
            act.Proxy = InternetProxy.GetProxy();
            string results = "Error: Unable to connect to remote web service. Please make sure you are connected to the internet. ";

            try
            {
                results = act.ValidateLicense("dse", "<service-password>", code);

                if (results.Contains("Error: "))
                {
                    results = results.Replace("Error: ", "");
                }
                else
                {
                    results = "";
                }

            }
            catch (Exception e)
            {
                Logger.Log(e.Message, LogLevel.Error);
                results += e.Message;
            }

            return results;
        }

        /// <summary>
        /// The email is lowercased outside the try, so a null email throws to the caller.
        /// </summary>
        public string RegisterUser(string email)
        {
            email = email.ToLower();

            DSEWebSvc.Activator act = new DSEWebSvc.Activator();
            act.Proxy = InternetProxy.GetProxy();
            
            string results = "Error: Unable to connect to remote web service. Please make sure you are connected to the internet. ";

            try
            {
                results = act.RegisterUser("dse", "<service-password>", email);

                if (!results.StartsWith("Error:"))
                {
                    // If saving throws, the catch appends its message to the returned code.
                    SaveActivationCode(results);
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message, LogLevel.Error);
                results += e.Message;
            }

            return results;
            
        }

        public void SaveActivationCode(string activationCode)
        {

            try
            {
                // Passing false overwrites the file, so only the newest code is kept.
                using (StreamWriter outputFile = new StreamWriter(_activationFile, false))
                {
                    outputFile.WriteLine(activationCode);
                }
            }
            catch(Exception e)
            {
                Logger.Log(e.Message, LogLevel.Error);
                throw ;
            }
        }

        public string GetActivationCode()
        {
            string result = "";

            try
            {
                using (StreamReader outputFile = new StreamReader(_activationFile))
                {
                    // Reads only the first line, which drops the newline that SaveActivationCode
                    // wrote.
                    result = outputFile.ReadLine();
                }
            }
            catch (Exception e)
            {
                Logger.Log(e.Message, LogLevel.Error);
                throw;
            }

            return result;
        }
        
    }
}
