// Stand-in for the AWS SDK for Unity's core (Amazon, Amazon.Runtime): settings, regions, credentials and call results.
using System;

namespace Amazon
{
	public static class AWSConfigs
	{
		public enum HttpClientOption
		{
			UnityWebRequest,
		}

		public static HttpClientOption HttpClient { get; set; }
	}

	public class RegionEndpoint
	{
		/// <summary>
		/// Only eu-west-1 exists here, unlike the SDK, which defines every public region.
		/// </summary>
		public static readonly RegionEndpoint EUWest1 = new RegionEndpoint("eu-west-1");

		RegionEndpoint(string systemName)
		{
			SystemName = systemName;
		}

		public string SystemName { get; private set; }
	}
}

namespace Amazon.Runtime
{
	public abstract class AWSCredentials { }

	public class AsyncOptions { }

	public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> result);

	public class AmazonServiceResult<TRequest, TResponse>
	{
		public AmazonServiceResult(TResponse response, Exception exception)
		{
			Response = response;
			Exception = exception;
		}

		public TResponse Response { get; private set; }
		public Exception Exception { get; private set; }
	}
}
