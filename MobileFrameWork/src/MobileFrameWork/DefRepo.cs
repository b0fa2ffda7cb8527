/*
 * Sends GET, JSON POST and multipart POST requests to a named service and turns the reply into T
 * or a status string. Each request method calls ServicesUrlCreate, which stores the looked-up
 * service in the Service field, then puts a new HttpClient in the Client field and calls
 * HttpClientAuthorization, which reads Service to set that client's header. Both fields are shared
 * across an instance's methods, so these steps must run in this order for each request.
 */
using MVCFramework;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using ViewModels.Constants;

namespace MobileFrameWork
{
    public class DefRepo<T>
    {
        Classes CLS = new Classes();
        /// <summary>
        /// The client of the current request; each request makes its own and sets its default
        /// Authorization header.
        /// </summary>
        HttpClient Client = new HttpClient(new HttpClientHandler());
        /// <summary>
        /// Starts with all-null properties and is replaced by each ServicesUrlCreate call.
        /// </summary>
        ServicesList.ServiceAttributes Service = new ServicesList.ServiceAttributes();

        public DefRepo()
        {
            // ServicePointManager is process-wide, so constructing any DefRepo sets the allowed
            // protocols to TLS 1.0, 1.1 and 1.2 for the whole app.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
        }


        public async System.Threading.Tasks.Task HttpClientAuthorization()
        {
            // With either credential null, as for an unknown service name, no Authorization header
            // is set. User "u" and password "p" give the ASCII bytes of "u:p", sent as "Basic
            // dTpw".
            if (Service.UserName != null && Service.UserPassword != null)
            {
                var authByte = Encoding.ASCII.GetBytes(Service.UserName + ":" + Service.UserPassword);
                Client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(authByte));
            }
        }

        /// <summary>
        /// Url Varsa Parametreleri Ekler
        /// </summary>
        public async System.Threading.Tasks.Task<ServicesList.ServiceAttributes> ServicesUrlCreate(string servicesName, string Link, string prm1, string prm2, string prm3, string prm4)
        {

            // An unknown name gives a null URL, and appending to null in C# yields just Link plus
            // "/".
            Service = new ServicesList().Services(servicesName);
            Service.URL += Link + "/";

            // Parameters are appended as-is with no separator, and null or empty ones are skipped;
            // base "B", Link "orders", prm1 "7" and prm2 "x" give "Borders/7x".
            if (!string.IsNullOrEmpty(prm1))
                Service.URL += prm1;

            if (!string.IsNullOrEmpty(prm2))
                Service.URL += prm2;

            if (!string.IsNullOrEmpty(prm3))
                Service.URL += prm3;

            if (!string.IsNullOrEmpty(prm4))
                Service.URL += prm4;
            return Service;
        }

        #region Client.Get Generic

        public async System.Threading.Tasks.Task<T> ServiceHttpClientGet(string servicesName, string Link, string prm1 = null, string prm2 = null, string prm3 = null, string prm4 = null, string BearToken = null)
        {

            await ServicesUrlCreate(servicesName, Link, prm1, prm2, prm3, prm4);

            // The client is disposed when the block ends; the next request makes a new one.
            using (Client = new HttpClient(new HttpClientHandler()))
            {
                await HttpClientAuthorization();

                string apiResponse = await Client.GetAsync(Service.URL).Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                // An error status throws instead of its body being deserialized as T.
                return JsonConvert.DeserializeObject<T>(apiResponse);
            }
        }
        #endregion

        #region Client.Post Generic

        public async System.Threading.Tasks.Task<T> ServiceHttpClientPost(string servicesName, string Link, object PostModel, string prm1 = null, string BearToken = null)
        {
            await ServicesUrlCreate(servicesName, Link, prm1, null, null, null);

            using (Client = new HttpClient(new HttpClientHandler()))
            {
                await HttpClientAuthorization();

                // PostModel is serialized to JSON and sent as UTF-8 with an application/json
                // content type; the reply is status-checked and parsed into T the same way as for
                // GET.
                string stringPost = JsonConvert.SerializeObject(PostModel);
                StringContent content = new StringContent(stringPost, Encoding.UTF8, "application/json");

                string apiResponse = await Client.PostAsync(Service.URL, content).Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<T>(apiResponse);
            }
        }
        #endregion

        #region FilePost
        public async System.Threading.Tasks.Task<string> ServiceHttpClientFilePost(string servicesName, string Link, MultipartFormDataContent FileList, string prm1, string BearToken)
        {
            try
            {
                await ServicesUrlCreate(servicesName, Link, prm1, null, null, null);

                // The multipart content is posted as given and the response body is never read;
                // only the status decides the result.
                using (Client = new HttpClient(new HttpClientHandler()))
                {
                    await HttpClientAuthorization();

                    (await Client.PostAsync(Service.URL, FileList)).EnsureSuccessStatusCode();
                    // A fixed non-null string marks that the upload succeeded.
                    return "dasd";
                }
            }
            catch (Exception)
            {
                // Any failure, including an error status, yields null.
                return null;
            }

        }
        #endregion
    }
}
