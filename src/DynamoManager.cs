using Amazon.DynamoDBv2;
using QuadaTix.Framework;

/// <summary>
/// Gives the DynamoDB client for the Cognito identity of the logged-in user.
/// </summary>
public class DynamoManager : MonoSingleton<DynamoManager>
{
	/// <summary>
	/// Built from the current credentials on each use, so CognitoManager.connexion must have run.
	/// </summary>
	public AmazonDynamoDBClient Client
	{
		get { return new AmazonDynamoDBClient(MonoSingleton<CognitoManager>.Instance.getCredentials(), GeneralConfig.DYNAMO_ENDPOINT); }
	}
}
