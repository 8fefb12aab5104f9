/*
 * HTTP client for the backup service's REST API, built on HttpWebRequest with JSON bodies.
 * connectToHost posts the login and password and keeps the returned bearer token in Token; the
 * three fetch methods send that token and turn the JSON reply into owner info, a build list or a
 * user list. Callers must log in first: with an empty Token, each fetch returns null without
 * calling the server. Errors are not thrown to the caller; each method reports failure as false,
 * null or a partly filled result, and closes whatever response streams it opened.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel;
using CysaVex.Models;


namespace CysaVex.RESTApi
{
    public class MBSClient
    {
        /// <summary>
        /// Request paths such as "api/Builds" are appended with no separator, so the base must end
        /// in a slash.
        /// </summary>
        private string BaseAddress;
        public string Token { get; set; } = string.Empty;
        

        public MBSClient(string uri)
        {
            
            // The callback goes on the process-wide ServicePointManager, so it applies to every
            // HttpWebRequest in the process, and each new client adds it once more.
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
            BaseAddress = uri;
        }

        public static bool ValidateServerCertificate(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // A certificate is accepted only when the platform reported no name, chain or
            // availability errors.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        public bool connectToHost(string login, string password)
        {
            // JsonConvert.ToString quotes and escapes each value, so login bob and password a"b
            // give { "UserName": "bob", "Password": "a\"b" }; the doubled braces in the format
            // string are literal braces.
            string json = String.Format("{{ \"UserName\": {0}, \"Password\": {1} }}",
                JsonConvert.ToString(login), JsonConvert.ToString(password));
            var requestData = System.Text.Encoding.UTF8.GetBytes(json);

            Stream dataStream = null;
            HttpWebResponse response = null;
            StreamReader responseReader = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.BaseAddress + "api/Provider/Login");
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "POST";
                request.ContentLength = requestData.Length;
                request.ContentType = "application/json";

                Stream dataStreamInput = request.GetRequestStream();
                dataStreamInput.Write(requestData, 0, requestData.Length);
                dataStreamInput.Close();

                // GetResponse throws a WebException for error status codes, which lands in the
                // catch; the check below only rejects other non-OK success codes.
                response = (HttpWebResponse)request.GetResponse();

                if (HttpStatusCode.OK != response.StatusCode)
                {
                    throw new Exception();
                }

                dataStream = response.GetResponseStream();
                responseReader = new StreamReader(dataStream);
                string responseString = responseReader.ReadToEnd();

                // If the reply has no access_token, the indexer yields null and ToString throws,
                // which becomes a false result; a failed login leaves any earlier Token in place.
                this.Token = JObject.Parse(responseString)["access_token"].ToString();
            }
            catch (Exception)
            {
                // Returning here still runs the finally block first, so the streams are closed on
                // failure too.
                return false;
            }
            finally
            {
                if (dataStream != null)
                {
                    dataStream.Close();
                }

                if (response != null)
                {
                    response.Close();
                }

                if (responseReader != null)
                {
                    responseReader.Close();
                }
            }

            // An empty token string counts as a failed login even when the request itself
            // succeeded.
            if (Token == "")
            {
                return false;
            }

            return true;
        }

        public OwnerInfo getProductInfo()
        {
            if (Token == "") return null;

            OwnerInfo ownerInfo = null;
            Stream dataStream = null;
            HttpWebResponse response = null;
            StreamReader responseReader = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseAddress + "api/Rebranding");
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "GET";
                request.PreAuthenticate = true;
                request.Headers.Add("Authorization", "Bearer " + this.Token);
                request.Accept = "application/json";
                response = (HttpWebResponse)request.GetResponse();

                if (HttpStatusCode.OK != response.StatusCode)
                    throw new Exception();

                dataStream = response.GetResponseStream();
                responseReader = new StreamReader(dataStream);
                string responseString = responseReader.ReadToEnd();
                var ownerJson = JObject.Parse(responseString);

                ownerInfo = new OwnerInfo();
                ownerInfo.Company = ownerJson["Company"].ToString();
                ownerInfo.Product = ownerJson["Product"].ToString();
                ownerInfo.OwnerId = ownerJson["OwnerId"].ToString();
            }
            catch (Exception)
            {
                // ownerInfo is null if the failure came before it was created, or partly filled if
                // a later field was missing; a reply with Company but no Product gives an object
                // with only Company set.
                return ownerInfo;
            }
            finally
            {
                if (dataStream != null)
                    dataStream.Close();

                if (response != null)
                    response.Close();

                if (responseReader != null)
                    responseReader.Close();
            }

            return ownerInfo;
        }

        public System.Collections.Generic.List<Builds> getBuilds()
        {
            if (Token == "") return null;

            System.Collections.Generic.List<Builds> builds = null;
            Stream dataStream = null;
            HttpWebResponse response = null;
            StreamReader responseReader = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseAddress + "api/Builds");
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "GET";
                request.PreAuthenticate = true;
                request.Headers.Add("Authorization", "Bearer " + this.Token);
                request.Accept = "application/json";
                response = (HttpWebResponse)request.GetResponse();

                if (HttpStatusCode.OK != response.StatusCode)
                {
                    throw new Exception();
                }

                dataStream = response.GetResponseStream();
                responseReader = new StreamReader(dataStream);
                string responseString = responseReader.ReadToEnd();

                JArray resultArr = JArray.Parse(responseString);
                builds = new System.Collections.Generic.List<Builds>();
                var json = resultArr.Children<JObject>();
                foreach (var el in json)
                {
                    // A build with Type "Windows" and Version "5.8" becomes Name "Windows 5.8";
                    // GettingBuildsWorker later splits the version back off after the last space.
                    builds.Add(new Builds() { Name = el["Type"].ToString() + " " + el["Version"].ToString(), Link = el["DownloadLink"].ToString() });
                }
            }
            catch (Exception)
            {
                // Any failure, including one element missing a field, discards the builds already
                // read; an empty JSON array gives an empty list.
                return null;
            }
            finally
            {
                if (dataStream != null)
                {
                    dataStream.Close();
                }

                if (response != null)
                {
                    response.Close();
                }

                if (responseReader != null)
                {
                    responseReader.Close();
                }
            }

            return builds;
        }

        public BindingList<User> getUsers()
        {
            if (Token == "") return null;

            BindingList<User> users = null;
            Stream dataStream = null;
            HttpWebResponse response = null;
            StreamReader responseReader = null;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(BaseAddress + "api/Users");
                request.Credentials = CredentialCache.DefaultCredentials;
                request.Method = "GET";
                request.PreAuthenticate = true;
                request.Headers.Add("Authorization", "Bearer " + this.Token);
                request.Accept = "application/json";
                response = (HttpWebResponse)request.GetResponse();

                if (HttpStatusCode.OK != response.StatusCode)
                {
                    throw new Exception();
                }

                dataStream = response.GetResponseStream();
                responseReader = new StreamReader(dataStream);
                string responseString = responseReader.ReadToEnd();

                // Properties are matched from the JSON by Json.NET's default name rules; a failure
                // here leaves users null, which the catch returns.
                users = JsonConvert.DeserializeObject<BindingList<User>>(responseString);
            }
            catch (Exception)
            {
                return users;
            }
            finally
            {
                if (dataStream != null)
                {
                    dataStream.Close();
                }

                if (response != null)
                {
                    response.Close();
                }

                if (responseReader != null)
                {
                    responseReader.Close();
                }
            }

            return users;
        }
    }
}
