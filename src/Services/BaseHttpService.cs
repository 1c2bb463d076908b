/*
 * Fetches trace-number data from two remote HTTP services through one shared instance. Each call
 * returns the raw response text, or an empty string if the download fails.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AnimalTrace.Services
{
    public class BaseHttpService
    {
        private static readonly BaseHttpService instance = new BaseHttpService();

        public static BaseHttpService Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Picks the endpoint by the length of the trimmed number. For example, " 123456789012 "
        /// trims to 12 characters and uses the detail query; any other length uses the list query.
        /// </summary>
        public async Task<string> TraceNoImport(string traceNo)
        {
            string api = string.Empty;
            traceNo = traceNo.Trim();

            if (traceNo.Length == 12)
            {
                api = string.Format("{0}{1}{2}", "http://www.meatwatch.go.kr/rest/selectDistbHistInfoWsrvDetail/YOUR_USER_ID/", traceNo, "/list.do");
            }
            else
            {
                api = string.Format("{0}{1}{2}", "http://www.meatwatch.go.kr/rest/selectDistbHistInfoWsrvList/YOUR_USER_ID/", traceNo, "/list.do");
            }

            WebClient wc = new WebClient
            {
                Encoding = Encoding.UTF8
            };
            var result = string.Empty;
            try
            {
                // ConfigureAwait(false) lets the rest of the method run off the caller's context,
                // so callers must marshal any UI updates themselves.
                result = await wc.DownloadStringTaskAsync(api).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // On failure the message is written out and result stays empty, so an empty string
                // is what tells callers the call failed.
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // The client is disposed in finally, so it is released whether the download
                // succeeds or fails.
                wc.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Builds a query string from the number as given, with optionNo and corpNo sent empty, and
        /// returns the raw response.
        /// </summary>
        public async Task<string> TraceNoInternal(string traceNo)
        {
            StringBuilder api = new StringBuilder();
            api.Append("http://data.ekape.or.kr/openapi-data/service/user/animalTrace/traceNoSearch");
            api.Append($"?traceNo={traceNo}");
            api.Append("&optionNo=");
            api.Append("&corpNo=");
            api.Append("&ServiceKey=YOUR_SERVICE_KEY");

            WebClient wc = new WebClient
            {
                Encoding = Encoding.UTF8
            };
            var result = string.Empty;
            try
            {
                // Any exception here is swallowed, so a failed call returns an empty string just
                // as TraceNoImport does.
                result = await wc.DownloadStringTaskAsync(api.ToString()).ConfigureAwait(false);
            }
            catch
            {
            }
            finally
            {
                wc.Dispose();
            }

            return result;
        }
    }
}
