using System.Collections.Generic;
using ValvoLin.Utilities.Services;

namespace Torritix.MineLia.Mobile.Services
{
	/// <summary>
	/// What a web service call sends: method, resource, cookie/header parameters and a JSON body.
	/// MineLiaReponse performs the call.
	/// </summary>
	public class RestRequest
	{
		public RestRequest(Method method)
		{
			Method = method;
			Resource = string.Empty;
			Parameters = new List<Parameter>();
		}

		public RestRequest(string resource, Method method) : this(method)
		{
			Resource = resource;
		}

		/// <summary>
		/// The service that makes the call; failures are reported against it.
		/// </summary>
		public IService Service { get; set; }

		public Method Method { get; private set; }

		public string Resource { get; set; }

		public DataFormat RequestFormat { get; set; }

		public object Body { get; set; }

		public List<Parameter> Parameters { get; private set; }

		/// <summary>
		/// When set, the session cookie of an "ok" reply is returned as the data.
		/// </summary>
		public bool OnlyGetCookieValue { get; set; }

		public RestRequest AddParameter(string name, object value, ParameterType parameterType)
		{
			Parameters.Add(new Parameter { Name = name, Value = value, Type = parameterType });
			return this;
		}

		public RestRequest AddHeader(string name, string value)
		{
			return AddParameter(name, value, ParameterType.HttpHeader);
		}

		public RestRequest AddBody(object body)
		{
			Body = body;
			return this;
		}
	}

	public class Parameter
	{
		public string Name { get; set; }

		public object Value { get; set; }

		public ParameterType Type { get; set; }

		public override string ToString()
		{
			return Name + "=" + (Value == null ? "null" : Value.ToString());
		}
	}
}
