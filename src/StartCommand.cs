/*
 * At startup, makes the AWS SDK use UnityWebRequest as its HTTP client.
 */
using Amazon;
using UnityEngine;
using QuadaTix.Framework;

public class StartCommand : global::strange.extensions.command.impl.Command
{
    #region implemented abstract members of Command

    public override void Execute()
    {
        AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;
    }

    #endregion
}
