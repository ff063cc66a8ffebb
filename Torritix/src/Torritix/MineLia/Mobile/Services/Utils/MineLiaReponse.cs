/*
 * Sends a RestRequest through HttpWebRequest and unwraps the server's JSON envelope of status,
 * messages and data. ExecuteRest adds client headers from the configuration. GetResponse builds
 * the URL, cookie and headers and sends them through GetResponseString, which can trace each call.
 * The status then decides the outcome: "ok" returns the data. Transport or parse failures,
 * "error", "not-valid" and "not-supported" go to a callback or to ServiceErrorListener and return
 * default(T), unless raiseException is set.
 */
using System;
using System.IO;
using System.Net;
using ValvoLin.Utilities;
using System.Diagnostics;
using Torritix.MineLia.Mobile.Domain;
using Torritix.MineLia.Mobile.Services.Utils;
using ValvoLin.Utilities.Services;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Torritix.MineLia.Mobile.Services.Utils
{
	public class MineLiaReponse<T> 
	{
		/// <summary>
		/// Static fields are separate for each closed generic type, so each T gets its own tracer,
		/// created on its first traced request.
		/// </summary>
		private static RemoteServiceTracer tracer;

		[JsonProperty("messages")]
		public List<string> Messages
		{
			get;
			set;
		}

		[JsonProperty("status")]
		public string Status
		{
			get;
			set;
		}

		[JsonProperty("data")]
		public T Data
		{
			get;
			set;
		}

		/// <summary>
		/// Runs ExecuteRest inside Task.Factory.StartNew; its exceptions surface when the task is
		/// awaited.
		/// </summary>
		public static Task<T> ExecuteRestAsync(RestRequest request,string url,
			MineLiaEventHandler onError = null,
			MineLiaEventHandler onInvalid = null,
			bool raiseException = false)
		{
			return Task.Factory.StartNew<T>(()=>
				{
					return ExecuteRest(request,url,onError,onInvalid,raiseException);
				});
		}


		public static T ExecuteRest(RestRequest request,string url,
			MineLiaEventHandler onError = null,
			MineLiaEventHandler onInvalid = null,
			bool raiseException = false)
		{
			// The configuration is read on every call, so FactoryFacade.Factory must be set before
			// any request.
			TorritixConfiguration config = FactoryFacade.Factory.Configuration.GetConfig();

			request.AddHeader("ClientVersion",config.ClientVersion);
			request.AddHeader("AppId",config.ApplicationIdentifier);
			request.AddHeader("PlatformType",config.Platform.ToString());
			if(config.Debug)
			{
				request.AddHeader("Debug","true");
			}
			string response = null;

			bool success = true;
			Exception exception = null;

			try
			{
				response = MineLiaReponse<T>.GetResponse(request, url);
			}
			catch(Exception ex)
			{
				// On a transport failure, the request parameters and JSON body are wrapped in a
				// WebServiceException around the original error.
				string reqData = string.Join("\n",request.Parameters.ConvertAll<string>(p=>p.ToString()));
				string body = "None";
				if(request.Body != null)
				{
					try
					{
						body = Newtonsoft.Json.JsonConvert.SerializeObject(request.Body);
					}
					catch(Exception)
					{
						body = "And Invalid body passed";
					}
				}
				exception = new WebServiceException(reqData + "\n" + body,ex);
				success = false;
				response = null;
			}
			MineLiaReponse<T> reponse = null;

			// A body that fails to deserialize is handled the same way as a transport failure.
			if(success)
			{
				try
				{
					reponse = JsonConvert.DeserializeObject<MineLiaReponse<T>>(response);
				}
				catch(Exception ex)
				{
					exception = ex;
					success = false;
				}
			}
			if(success)
			{
				if(reponse.Status == "ok")
				{

					// For an ok status with null data, a collection type with a parameterless
					// constructor gets a new empty instance, so a List<Annotation> result is an
					// empty list rather than null.
					if(reponse.Data == null && typeof(System.Collections.ICollection).IsAssignableFrom(typeof(T))
						&& typeof(T).GetConstructor(Type.EmptyTypes) != null)
					{
						return (T)Activator.CreateInstance(typeof(T));
					}
					return reponse.Data;
				}
				else if(reponse.Status == "error")
				{
					// The messages are joined into the exception text and also stored in Data
					// under the keys "0", "1" and so on.
					Exception ex = new Exception("Error response status is returned:" + string.Join("\n",reponse.Messages.ToArray()));
					int iter = 0;
					foreach(string message in reponse.Messages)
					{
						ex.Data.Add(iter.ToString(),message);
						iter++;
					}
					// A supplied onError replaces the listener notification; without
					// raiseException, control falls through to default(T).
					if(onError != null)
					{
						onError(reponse.Messages,reponse.Status);
					}
					else
					{
						ServiceErrorListener.Instance.NotifyServiceError(ex,request.Service);
					}
					if(raiseException)
					{
						throw ex;
					}
				}
				else if(reponse.Status == "not-valid")
				{
					Exception ex = new Exception("Ivalid response status is returned:" + string.Join("\n",reponse.Messages.ToArray()));
					int iter = 0;
					foreach(string message in reponse.Messages)
					{
						ex.Data.Add(iter.ToString(),message);
						iter++;
					}

					if(onInvalid != null)
					{
						onInvalid(reponse.Messages,reponse.Status);
					}
					else
					{
						ServiceErrorListener.Instance.NotifyServiceError(ex,request.Service);
					}
					if(raiseException)
					{
						throw ex;
					}
				}
				else if(reponse.Status == "not-supported")
				{
					// No callback applies here: the listener is always notified, and then the
					// exception is thrown if requested.
					ClientNotSupportedException ex = new ClientNotSupportedException("Client Version is not Supported by the server");
					ServiceErrorListener.Instance.NotifyServiceError(ex,request.Service);
					if(raiseException)
					{
						throw ex;
					}							
				}
			}
			else
			{
				// Unlike the status branches, which notify first, raiseException here throws
				// without notifying the listener.
				if(raiseException)
				{
					throw exception;
				}
				ServiceErrorListener.Instance.NotifyServiceError(exception,request.Service);
			}

			// Reached for any non-ok outcome that is not thrown, including an unrecognised status.
			return default(T);
		}

		private static string GetResponse(RestRequest request, string url)
		{
			string data = null;
			// A null body means no request stream is written.
			if(request.Body != null)
			{
				data = JsonConvert.SerializeObject(request.Body);
			}

			// Only the first cookie parameter is used, and it is sent as name=value.
			Parameter paramCookie = request.Parameters.FirstOrDefault(p=>p.Type == ParameterType.Cookie);
			string cookie = null;
			if(paramCookie != null && paramCookie.Value != null)
			{
				cookie = paramCookie.Name + "=" + paramCookie.Value.ToString();
			}

			string fullUrl = url;
			// The resource is joined with a single slash, so both "/svc" and "svc" give url +
			// "/svc".
			if(request.Resource.StartsWith("/"))
			{
				fullUrl = url + request.Resource;
			}
			else
			{
				fullUrl = url + "/" + request.Resource;
			}

			NameValueCollection headers = GetHeaders(request);

			return GetResponseString(data,fullUrl,request.Method.ToString(),
				cookie,headers,request.OnlyGetCookieValue);
		}

		private static NameValueCollection GetHeaders(RestRequest request)
		{
			// Only HttpHeader parameters become request headers.
			List<Parameter> parameters = request.Parameters.FindAll(p=>p.Type == ParameterType.HttpHeader);
			NameValueCollection dict = new NameValueCollection();
			foreach(Parameter param in parameters)
			{
				dict.Add(param.Name,param.Value.ToString());
			}
			return dict;
		}

		private static void TraceRequestIfSet(string requestData,string url,string method,
			string cookie, string response,long requestTime = -1)
		{
			TorritixConfiguration config = FactoryFacade.Factory.Configuration.GetConfig();
			if(config.Logging.RequestsTracing.Enabled)
			{
				// The tracer is created lazily, using the logger class and parameters from the
				// tracing configuration.
				if(tracer == null)
				{
					tracer = new RemoteServiceTracer(
						FactoryFacade.LogerFactory.CreateLoger(config.Logging.RequestsTracing.LogerClass.Code,config.Logging.RequestsTracing.LogerClass.Parameters.ToArray()));	
				}
				string tracedCookie = cookie;
				// Only the cookie name is logged and its value is masked; for example,
				// "mwr.sid=abc" becomes "mwr.sid=***".
				if(tracedCookie != null && tracedCookie.Contains("="))
				{
					tracedCookie = tracedCookie.Substring(0, tracedCookie.IndexOf('=') + 1) + "***";
				}
				tracer.LogServiceRequest(url,method,tracedCookie,requestData,response,requestTime: requestTime);
			}
		}

		public static string GetResponseString(string requestData,string url,string method,
			string cookie,NameValueCollection headers, bool getCookieData = false)
		{
			string responseData;
			DateTime startRequest = DateTime.Now;
			try
			{
				var webRequest = (HttpWebRequest)WebRequest.Create (url);
                webRequest.KeepAlive = false;
                webRequest.Method = method;
				webRequest.ContentType = "application/json";
				webRequest.Proxy = null;
				// These ServicePointManager settings apply to the whole process, so they affect
				// every later request.
				ServicePointManager.Expect100Continue = false;
				ServicePointManager.DefaultConnectionLimit = 10;

				if(cookie != null)
				{
					webRequest.Headers.Add("Cookie",cookie);
				}
				foreach(object key in headers.Keys)
				{
					webRequest.Headers.Add(key.ToString(), headers[key.ToString()]);
				}

				if(requestData != null)
				{
					Stream outgoing = webRequest.GetRequestStream();
					StreamHelper.WriteUTFToStream(requestData,outgoing);
					outgoing.Close();
				}
				if(getCookieData)
				{
					// Without a cookie container, response.Cookies stays empty and the session
					// cookie cannot be read.
					webRequest.CookieContainer = new System.Net.CookieContainer();
				}
				var response = (webRequest.GetResponse () as HttpWebResponse);
				var dataStream = response.GetResponseStream();
				responseData = StreamHelper.ReadUTFFromStream(dataStream);
				// For login-style calls, an "ok" body is replaced by an envelope whose data is the
				// session cookie value, so it deserializes as MineLiaReponse<string>.
				if(getCookieData && responseData.Contains("\"status\":\"ok\""))
				{
					foreach(System.Net.Cookie c in response.Cookies)
					{
						// The first of the two session cookie names found wins.
						if(c.Name == "mwr.sid" || c.Name == "connect.sid")
						{
							responseData = "{\"status\":\"ok\", \"data\":\"" + c.Value + "\"}";
							break;
						}
					}
				}
				response.Close();
				dataStream.Close();

			}
			catch(Exception ex)
			{
				// A failed call is traced with a null response and no timing, then rethrown.
				TraceRequestIfSet(requestData,url,method,cookie,null);
				throw ex; 
			}
			// Elapsed time in whole milliseconds, measured from before the request was created.
			TraceRequestIfSet(requestData,url,method,cookie,responseData,(long)(DateTime.Now -startRequest).TotalMilliseconds);
			return responseData;
		}
	}
}
