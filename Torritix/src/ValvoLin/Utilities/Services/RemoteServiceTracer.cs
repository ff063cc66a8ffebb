/*
 * Formats one remote request and its response into a text record and logs it under REQUEST_TRACE.
 * Template placeholders carry the same names as the anonymous object's properties.
 */
using System;
using ValvoLin.Utilities.Logers;

namespace ValvoLin.Utilities.Services
{
    public class RemoteServiceTracer
    {
        private static string template = 
            @"{
	'Time':'{Time}',
	'Milis':'{RequestTime}'
	'Method':'{Method}',
	'Cookie':'{Cookie}',
	'Url':'{Url}',
	'RequestData':'{Data}',
	'ResponseData':'{ResponseData}',
	'StackTrace':'{StackTrace}'
}";

        ILoger loger;

        public RemoteServiceTracer(ILoger loger)
        {
            this.loger = loger;
        }

        public void LogServiceRequest(string url, string method, string Cookie, string requestData,string response, bool includeTrace = false, long requestTime = -1)
        {
            // Null request data is logged as the word null, and a null response as empty text.
            string dataStr = (requestData == null)? "null": requestData;
            string trace = "null";
            if (includeTrace)
            {
                // Captured here, so the trace shows this method and its callers.
                trace = new System.Diagnostics.StackTrace().ToString();
            }
            string responseStr = (response != null)? response : "";

            string logMessage = template.Inject(new {
                Time = DateTime.Now,
                Url= url,
                Method= method.ToUpper (),
                Cookie = (Cookie != null) ? "***" : null,
                Data= dataStr,
                StackTrace= trace,
                ResponseData = responseStr,
                RequestTime = requestTime
            });
            loger.LogMessage("REQUEST_TRACE", logMessage);
        }
        
    }
}
