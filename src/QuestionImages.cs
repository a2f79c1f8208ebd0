/*
 * Picks a question image for a world and a list of topics, using a JSON catalog in DataManagement
 * filtered to files already on disk. One chosen file is loaded as a Texture2D, wrapped in a Sprite
 * and delivered through a callback stored under the texture's name, which is the filename. When
 * loading fails, an 8x8 placeholder triggers a delete and a fresh download. The download coroutine
 * saves the bytes and passes the texture to DoCallback, which runs the same sprite path again and
 * then drops the callback.
 */
using MiniJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using QuadaTix.Framework;
using UnityEngine;

public class QuestionImages : Singleton<QuestionImages>
{
    /// <summary>
    /// Files live under persistentDataPath/Images/; GetLocalPath appends each name after swapping
    /// .jpg for .png, so "a.jpg" maps to .../Images/a.png.
    /// </summary>
    private readonly string _dir = Application.persistentDataPath + "/Images/";

    /// <summary>
    /// Holds one pending callback per filename, so a second request for the same file replaces the
    /// first caller's callback.
    /// </summary>
    private readonly Dictionary<string, Action<Sprite>> _callbacks;

    public QuestionImages()
    {
        _callbacks = new Dictionary<string, Action<Sprite>>();
    }

    public void GetSprite(int worldId, List<int> topicIds, Action<Sprite> callback)
    {
        string filename = GetTexture2D(worldId, topicIds);
        // An empty name means no catalog image for these topics is on disk yet; the callback is
        // then never invoked.
        if (string.IsNullOrEmpty(filename))
        {
            Debug.LogError("No Sprite found! for " + worldId + " and " + topicIds[0] + " :'(");
            return;
        }

        Texture2D tex = LoadTextureFromDisk(filename);
        if (tex == null)
        {
            // A failed load becomes an 8x8 texture, which CallbackSprite reads as the signal to
            // fetch the file again.
            tex = new Texture2D(8, 8);
        }
        tex.name = filename;
        EvaluateSprite(tex, callback);
    }

    public void GetSprite(string filename, Action<Sprite> callback)
    {
        Texture2D tex = LoadTextureFromDisk(filename);
        if (tex == null)
        {
            Debug.LogError("No Sprite found! for filename = " + filename +" :'(");              
            tex = new Texture2D(8, 8);
        }
        tex.name = filename;
        EvaluateSprite(tex, callback);
    }

    private void EvaluateSprite(Texture2D tex, Action<Sprite> callback)
    {
        if (_callbacks.ContainsKey(tex.name))
        {
            _callbacks[tex.name] = callback;
        }
        else
        {
            _callbacks.Add(tex.name, callback);
        }

        CallbackSprite(tex);
    }

    private void CallbackSprite(Texture2D tex)
    {
        Sprite sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
        sprite.name = tex.name;
        // The file is deleted first because DownloadImage returns at once when the file exists;
        // the callback stays pending until DoCallback delivers the downloaded texture.
        if (sprite.texture.width == 8 && sprite.texture.height == 8)
        {
            string filename = tex.name;
            Singleton<QuestionImages>.Instance.DeleteFile(filename);
            Singleton<QuestionImages>.Instance.DownloadImage(filename, DoCallback);
        }
        else
        {
            // On this path the entry stays in _callbacks; only DoCallback removes it.
            if (_callbacks.ContainsKey(tex.name) && _callbacks[tex.name] != null)
            {
                _callbacks[tex.name].Invoke(sprite);
            }
        }
    }

    private void DoCallback(Texture2D tex)
    {
        CallbackSprite(tex);
        // Removal comes after the call so that CallbackSprite can still find the callback for this
        // name.
        _callbacks.Remove(tex.name);
    }

    private string GetTexture2D(int worldId, List<int> topicIds)
    {
        List<string> list = GetListOfImages(worldId, topicIds);
        list = GetImagesInStorage(list);

        if (list.Count == 0)
        {
            return string.Empty;
        }
        // Returns a filename, not a texture, picked at random from the images present on disk.
        int randomIndex = Singleton<RandomGenerator>.Instance.Next(0, list.Count);
        return list[randomIndex];
    }

    private List<string> GetImagesInStorage(List<string> images)
    {
        // Runs backwards so that RemoveAt doesn't shift entries still to be checked; the input
        // list is changed in place and then returned.
        for (int index = images.Count-1; index >= 0; index--)
        {
            string filepath = GetLocalPath(images[index]);
            if (!Singleton<DataStorage>.Instance.FileExists(filepath))
            {
                images.RemoveAt(index);
            }
        }
        return images;
    }

    private List<string> GetListOfImages(int worldId, List<int> topicIds)
    {
        List<string> list = new List<string>();
        for (int index = 0; index < topicIds.Count; index++)
        {
            int topicId = topicIds[index];
            List<string> randomImages = GetRandomImages(worldId, topicId);
            // The per-topic lists are concatenated, so a topic id given twice doubles the chance
            // of picking its images.
            list = list.Concat(randomImages).ToList();
        }
        return list;
    }
    
    private List<string> GetRandomImages(int worldId, int topicId)
    {
        // The catalog is read and parsed again for each topic and is expected to be a JSON array
        // of objects with WorldID, TopicID and File.
        string jsonString = Singleton<DataManagement>.Instance.Get(Config.DatakeyQuestionImages).Value;
        List<string> filenames = new List<string>();

        List<object> jsonList = Json.Deserialize(jsonString) as List<object>;
        for (int index = 0; index < jsonList.Count; index++)
        {
            Dictionary<string, object> dictionary = (Dictionary<string, object>)jsonList[index];
            try
            {
                // Numbers come back boxed from the parser, hence Convert.ToInt32; an entry with
                // missing or unconvertible fields is logged and skipped.
                int worldIdTest = Convert.ToInt32(dictionary["WorldID"]);
                int topicIdTest = Convert.ToInt32(dictionary["TopicID"]);
                if (worldIdTest == worldId && topicIdTest == topicId)
                {
                    string filename = dictionary["File"] as string;
                    filenames.Add(filename);
                }
            }
            catch (Exception)
            {
                Debug.LogError("QuestionImages Json couldn't be converted :'(");
            }
        }
        return filenames;
    }

    private Texture2D LoadTextureFromDisk(string filename)
    {
        string path = GetLocalPath(filename);
        return Singleton<DataStorage>.Instance.LoadPngToTexture2d(path);
    }

    public bool FileExists(string filename)
    {
        string filepath = GetLocalPath(filename);
        return Singleton<DataStorage>.Instance.FileExists(filepath);
    }

    public void DeleteFile(string filename)
    {
        string filepath = GetLocalPath(filename);
        Singleton<DataStorage>.Instance.DeleteFile(filepath);
    }

    public string GetLocalPath(string filename)
    {
        filename = filename.Replace(".jpg", ".png");
        return _dir + filename;
    }

    public void DownloadImage(string filename, Action<Texture2D> callback = null)
    {
        string path = GetLocalPath(filename);
        // If the file already exists there is nothing to fetch, and the callback is not invoked.
        if (Singleton<DataStorage>.Instance.FileExists(path))
        {
            return;
        }

        if (InitManager.StaticDebug)
        {
            Debug.Log("Try downloading Image " + filename);
        }

        MonoSingleton<CoroutineManager>.Instance.AddCoroutine(DownloadImageCoroutine(filename, callback));
    }

    private IEnumerator DownloadImageCoroutine(string filename, [CanBeNull] Action<Texture2D> callback = null)
    {
        string path = GetLocalPath(filename);
        // Checked again when the coroutine runs, because the file may have been saved between
        // scheduling and running.
        if (Singleton<DataStorage>.Instance.FileExists(path))
        {
            yield break;
        }

        if (InitManager.StaticDebug)
        {
            Debug.Log("Try downloading Image " + filename);
        }

        string url = Config.QuestionImagePath + filename ;
        
        if (InitManager.StaticDebug)
        {
            Debug.Log("Download Image " + filename);
        }

        // The callback receives this texture with the downloaded image loaded into it, so
        // CallbackSprite treats it as a non-placeholder.
        Texture2D tex = new Texture2D(128, 128);
        tex.name = filename;
        WWW www = new WWW(url);
        // Suspends the coroutine until the request finishes.
        yield return www;
        www.LoadImageIntoTexture(tex);

        // The raw downloaded bytes are written under the .png-mapped path; they are not re-encoded
        // from the texture.
        SaveBytesToDisk(www.bytes, filename);
        if (callback != null)
        {
            callback.Invoke(tex);
        }
        yield return null;
    }

    private void SaveBytesToDisk(byte[] bytes, string filename)
    {
        string path = GetLocalPath(filename);
        if (Singleton<DataStorage>.Instance.FileExists(path))
        {
            return;
        }

        SaveBytesToFile(bytes, path);
    }

    public void SaveBytesToFile(byte[] bytes, string filename)
    {
        // Takes a full path despite the parameter name; FileMode.Create overwrites any existing
        // file.
        FileStream fileOut = File.Open(filename, FileMode.Create);
        BinaryWriter writer = new BinaryWriter(fileOut);
        writer.Write(bytes);
        fileOut.Close();
    }

    private void SaveTextureToDisk(Texture2D tex, string filename)
    {
        string path = GetLocalPath(filename);
        if (Singleton<DataStorage>.Instance.FileExists(path))
        {
            return;
        }
        Singleton<DataStorage>.Instance.SaveTextureToFile(tex, path);
    }
}
