/*
 * Shares a text message with an image through the Android share chooser. The injected array holds
 * the message at index 0 and an image name at index 1. The image name is turned into a local file
 * path first. In the Unity editor it only logs and returns.
 */
using strange.extensions.command.impl;
using UnityEngine;


namespace QuadaTix.Framework
{
	public class ShareCommand : strange.extensions.command.impl.Command
	{
		public ShareCommand (){}
		
		[Inject]
		public string[] data {get;set;}
		
		public override void Execute()
		{
			// The array must hold at least two entries, or the indexing throws
			// IndexOutOfRangeException.
			string message = data[0];

			string screenngot = data[1];
			screenngot = Singleton<QuestionImages>.Instance.GetLocalPath(screenngot);
			
			Debug.Log("Share '" + message + "' with image: " + screenngot);
			
			// The Android Java calls below are skipped in the editor, after the share has already
			// been logged.
			if(Application.isEditor)
			{
				UnityEngine.Debug.LogWarning("********** Share doesn't work in the editor. **********");
				return;
			}
			
			// This builds an ACTION_SEND intent. The image goes in as a file Uri under
			// EXTRA_STREAM, the type is image/png, and the message goes in under EXTRA_TEXT.
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject objIntent = new AndroidJavaObject("android.content.Intent");
			objIntent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

			AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
			AndroidJavaObject fileObject = new AndroidJavaObject("java.io.File",screenngot);
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("fromFile",fileObject);

			objIntent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			objIntent.Call<AndroidJavaObject>("setType","image/png");
			objIntent.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"), message);
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			// The intent is wrapped in a chooser titled "Share" and launched from Unity's current
			// activity.
			AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", objIntent, "Share");
			currentActivity.Call("startActivity", jChooser);
		}
	}
}
