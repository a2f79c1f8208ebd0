// Stand-in for the AWS SDK for Unity's Cognito identity (Amazon.CognitoIdentity): a local identity pool that hands out
// ids; the lookup runs off the calling thread as the SDK's does, and reports back on its SynchronizationContext if any.
using System;
using System.Threading;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
	public delegate void AmazonCognitoIdentityCallback<T>(AmazonCognitoIdentityResult<T> result);

	public class AmazonCognitoIdentityResult<T>
	{
		public AmazonCognitoIdentityResult(T response, Exception exception)
		{
			Response = response;
			Exception = exception;
		}

		public T Response { get; private set; }
		public Exception Exception { get; private set; }
	}

	public class CognitoAWSCredentials : AWSCredentials
	{
		readonly RegionEndpoint region;
		string identityId;

		public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
		{
			IdentityPoolId = identityPoolId;
			this.region = region;
		}

		public string IdentityPoolId { get; private set; }

		public event EventHandler<IdentityChangedArgs> IdentityChangedEvent;

		/// <summary>Forgets the cached identity.</summary>
		public void Clear()
		{
			identityId = null;
		}

		public void AddLogin(string providerName, string token)
		{
			// The local pool does not check logins.
		}

		/// <summary>Reports the cached id, else the one RefreshIdentity gives (raising IdentityChangedEvent).</summary>
		public void GetIdentityIdAsync(AmazonCognitoIdentityCallback<string> callback, AsyncOptions options = null)
		{
			SynchronizationContext context = SynchronizationContext.Current;
			ThreadPool.QueueUserWorkItem(_ =>
			{
				string id = identityId;
				Exception error = null;
				try
				{
					if (id == null) id = RefreshIdentity().IdentityId;
				}
				catch (Exception e) { error = e; }
				SendOrPostCallback done = __ =>
				{
					if (error == null && id != identityId)
					{
						identityId = id;
						if (IdentityChangedEvent != null) IdentityChangedEvent(this, new IdentityChangedArgs(id));
					}
					if (callback != null) callback(new AmazonCognitoIdentityResult<string>(id, error));
				};
				if (context != null) context.Post(done, null);
				else done(null);
			});
		}

		/// <summary>The pool's answer: a new unauthenticated identity.</summary>
		protected virtual IdentityState RefreshIdentity()
		{
			return new IdentityState(region.SystemName + ":" + Guid.NewGuid(), null, null, false);
		}

		public class IdentityState
		{
			public IdentityState(string identityId, string providerName, string token, bool fromCache)
			{
				IdentityId = identityId;
			}

			public string IdentityId { get; private set; }
		}

		public class IdentityChangedArgs : EventArgs
		{
			public IdentityChangedArgs(string newIdentityId)
			{
				NewIdentityId = newIdentityId;
			}

			public string NewIdentityId { get; private set; }
		}
	}
}

namespace Amazon.CognitoIdentity.Model
{
	class NamespaceMarker { }
}
