/*
 * Fetches an image list as JSON, starts downloading each question image and library thumbnail it
 * names, and stores both lists in DataManagement. All the work runs as coroutines through
 * CoroutineManager, so Execute returns at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using QuadaTix.Framework;

public class DownloadImagesCommand : global::strange.extensions.command.impl.Command
{
    /// <summary>
    /// Built when the command instance is created. The folder is created under persistentDataPath
    /// before any list is used.
    /// </summary>
    private string _dir = Application.persistentDataPath + "/Images/";

	#region implemented abstract members of Command

    public override void Execute()
    {
        string url = Config.QuestionImagePath + Config.ImagesJsonFile;

        CoroutineManager.Instance.AddCoroutine(DownloadJsonFile(url));
    }

	#endregion

    /// <summary>
    /// Downloads the json file.
    /// </summary>
    /// <returns>The json file.</returns>
    /// <param name="url">URL.</param>
    private IEnumerator DownloadJsonFile(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        string content = www.text;
        
        Singleton<DataStorage>.Instance.CreateFolder(_dir);
        var data = Json.Deserialize(content) as Dictionary<string, object>;
        // The folder is created and the text parsed before this check. On a request error, or text
        // that is not a JSON object, nothing is downloaded or saved.
        if (!string.IsNullOrEmpty(www.error) || data == null) yield break;
        
        // The two lists download in separate coroutines side by side. Question entries name their
        // file under "File" and library entries under "Thumb".
        CoroutineManager.Instance.AddCoroutine(DownloadImages(data["QuestionImages"] as List<object>, "File"));
        CoroutineManager.Instance.AddCoroutine(DownloadImages(data["LibraryImages"] as List<object>, "Thumb"));
        
        // Both lists are saved right after the downloads start, not after they finish.
        SaveJson(Config.DatakeyQuestionImages, Json.Serialize(data["QuestionImages"]));
        SaveJson(Config.DatakeyLibraryImages, Json.Serialize(data["LibraryImages"]));
        
        yield return null;
    }



	/// <summary>
	/// Downloads the images.
	/// </summary>
	/// <returns>The images.</returns>
	/// <param name="imagesList">Images list.</param>
	/// <param name="key">Key.</param>
	private IEnumerator DownloadImages(List<object> imagesList, string key)
	{
		foreach (Dictionary<string, object> image in imagesList)
		{
			string filename = image[key] as string;
			Singleton<QuestionImages>.Instance.DownloadImage(filename, null);
			// Waits one frame between requests, so each frame starts only one DownloadImage call,
			// which is passed a null callback.
			yield return null;
		}
	}

	/// <summary>
	/// Saves the json file.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="content">Content.</param>
	private static void SaveJson(string key, string content)
	{
		Singleton<DataManagement>.Instance.Set(key, content);
	}
}
