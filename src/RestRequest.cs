/*
 * Sends one form request to baseUri + uri through a coroutine and reports the outcome through
 * events. execute() schedules executeASync, which copies the collected fields into a WWWForm and
 * waits for the response. A transport error, an empty body or non-object JSON fails the request.
 * Otherwise the JSON "error" map fills errors and "data" fills dataJSON, and the request is routed
 * to maintenance, then to any error not named in minorErrors, else to success. Subclasses can
 * override parseData and errorData to read dataJSON.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Collections;
using MiniJSON;
using ZenveVik.Utils;
using QuadaTix.Framework;


public class RestRequest
{
    public enum METHOD
    {
        POST,
    }

    //debugging url parameter
    public static string DEBUG_SEPARATOR = string.Empty;

    //debugging myslf parameter
    public enum DEBUG_MOD
    {
        DISABLED,
        ENABLED,
    };

    //-- easier server side errors handling --
    public List<Error> errors = new List<Error>(); //contains all error
    /// <summary>
    /// Error names listed here do not count as critical; the constructor adds REQUEST_SUCCESS.
    /// </summary>
    public List<string> minorErrors = new List<string>(); //ignored errors
    //-- easier server side errors handling --

    public string baseUri;
    public METHOD method;
    public string uri;
    public WWW www;
    protected WWWForm form;
    protected Dictionary<string, string> formData = new Dictionary<string, string>();
    /// <summary>
    /// Holds the JSON "data" entry after a parsed response, or a bare new object when that entry is
    /// missing.
    /// </summary>
    public object dataJSON; //mixed data result

    public RestRequest(string _baseUri, METHOD _method, string _uri)
    {
        baseUri = _baseUri;
        method = _method;
        uri = _uri;
        form = new WWWForm();

        minorErrors.Add("REQUEST_SUCCESS");
    }

    //--CALLBACKS--
    public event Action<RestRequest> onWWWFail;
    public event Action<RestRequest> onRequestFail;
    public event Action<RestRequest> onRequestSuccess;
    public event Action<RestRequest> onRequestBegin;
    public event Action<RestRequest> onRequestEnd;
    //--CALLBACKS--

    //--ADD FIELDS--
    public void addField(string name, Dictionary<string, string> data)
    {
        foreach (KeyValuePair<string, string> entry in data)
        {
            // The dictionary and list overloads flatten into bracketed names, so addField("ids",
            // [4, 7]) stores "ids[0]" = "4" and "ids[1]" = "7".
            addField(name + "[" + entry.Key + "]", entry.Value);
        }
    }

    public void addField(string name, List<string> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            addField(name + "[" + i + "]", data[i]);
        }
    }

    public void addField(string name, List<int> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            addField(name + "[" + i + "]", data[i]);
        }
    }

    public void addField(string name, List<long> data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            addField(name + "[" + i + "]", data[i]);
        }
    }

    public void addField(string name, string value)
    {
        // A repeated name overwrites the earlier value, so only the last one is sent.
        if (formData.ContainsKey(name)) formData[name] = value;
        else formData.Add(name, value);
    }

    public void addField(string name, int value)
    {
        string data = value.ToString();
        if (formData.ContainsKey(name)) formData[name] = data;
        else formData.Add(name, data);
    }

    public void addField(string name, long value)
    {
        string data = value.ToString();
        if (formData.ContainsKey(name)) formData[name] = data;
        else formData.Add(name, data);
    }

    public void addFields(Dictionary<string, string> data)
    {
        foreach (KeyValuePair<string, string> entry in data)
        {
            addField(entry.Key, entry.Value);
        }
    }
    //--ADD FIELDS--

    //--REQUEST--
    protected string debugData()
    {
        string str = string.Empty;
        foreach (KeyValuePair<string, string> entry in formData)
        {
            str = str + entry.Key + ":" + entry.Value + " ";
        }
        return str;
    }

    public void execute()
    {
        // Returns without sending anything: executeASync starts with a yield, so the begin event
        // and the request happen only when the coroutine manager resumes it.
        MonoSingleton<CoroutineManager>.Instance.AddCoroutine(executeASync()); 
    }
    //--REQUEST--

    private IEnumerator executeASync()
    {
        yield return 0;

        if (onRequestBegin != null)
            onRequestBegin(this);

        //ADD FIELD FROM DICTIONARY
        foreach (KeyValuePair<string, string> entry in formData)
        {
            // Entries with an empty name or value are left out of the form entirely.
            if (string.IsNullOrEmpty(entry.Key) || string.IsNullOrEmpty(entry.Value)) continue;
            form.AddField(entry.Key, entry.Value);
        }
        // WWW posts when it is given a form with data; with no fields, the request goes out as a
        // plain GET.
        if (form.data.Length > 0) www = new WWW(baseUri + uri, form);
        else www = new WWW(baseUri + uri);
        log("WWW start " + (baseUri + uri) + " " + debugData());
        yield return www;
        if (string.IsNullOrEmpty(www.error))
            wwwSuccess(www.text);
        else
            wwwError();
    }

    //-- CALLBACKS --
    private void wwwSuccess(string text)
    {
        log("data: " + text);
        string response = www.text;
        // A non-empty DEBUG_SEPARATOR cuts the body before its first occurrence, so anything
        // printed after it is not parsed as JSON.
        if (DEBUG_SEPARATOR != string.Empty)
        {
            response = ZenveVik.Utils.StringUtils.strstr(www.text, DEBUG_SEPARATOR, true);
        }

        // An empty body, including one that starts with the separator, fails as REQUEST_FAILED
        // rather than WWW_FAIL.
        if (response == string.Empty)
        {
            wwwEmpty();
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(response) as Dictionary<string, object>;
        
        // Anything other than a JSON object, such as an array or malformed text, is handled like a
        // transport failure.
        if (json == null) 
        {
            wwwError();
            return;
        }

        //ERROR INJECTION

        Dictionary<string, object> _errors = DictionaryUtils.getDictionary(json, "error");
        if (_errors != null)
        {
            foreach (KeyValuePair<string, object> entry in _errors)
            {
                // Each key of the "error" object is an error name, and its value, if it is an
                // object, holds the details; a non-object value passes null.
                Error error = new Error(entry.Key, entry.Value as Dictionary<string, object>);
                errors.Add(error);
            }
        }
        dataJSON = DictionaryUtils.getObject(json, "data");
        // Maintenance wins over every other error. Otherwise a single error whose name is not in
        // minorErrors routes to errorData, and parseData runs only when there is none.
        if (isMaintenance()) errorMaintenance();
        else if (hasCriticalError()) errorData();
        else parseData();
    }

    private void wwwError()
    {
        log("WWW fail " + www.error + " " + baseUri + uri);
        errors.Add(new ErrorRequest("WWW_FAIL"));
        // Transport and empty-body failures raise onWWWFail and then onRequestEnd, never
        // onRequestFail.
        if (onWWWFail != null) onWWWFail(this);
        if (onRequestEnd != null) onRequestEnd(this);
    }

    private void wwwEmpty()
    {
        log("WWW empty " + www.error + " " + baseUri + uri);
        errors.Add(new ErrorRequest("REQUEST_FAILED"));
        if (onWWWFail != null) onWWWFail(this);
        if (onRequestEnd != null) onRequestEnd(this);
    }
    //-- CALLBACKS --

    //-- overridable --
    protected virtual void parseData()
    {
        if (onRequestSuccess != null) onRequestSuccess(this);
        if (onRequestEnd != null) onRequestEnd(this);
    }

    protected virtual void errorData()
    {
        // When an onRequestFail handler exists, onRequestEnd is not raised here, so that handler
        // is the last notification for this request.
        if (onRequestFail != null) onRequestFail(this);
        else if (onRequestEnd != null) onRequestEnd(this);
    }

    private void errorMaintenance()
    {
        log("WWW maintenance " + baseUri + uri);
        // Clearing first leaves MAINTENANCE as the only error, so getFirstError returns it.
        errors.Clear();
        errors.Add(new ErrorRequest("MAINTENANCE"));
        if (onWWWFail != null) onWWWFail(this);
        if (onRequestEnd != null) onRequestEnd(this);
    }
    //-- overridable --

    //--ERRORS MANGEMENT--

    //check if a maintenance error is present.
    protected bool isMaintenance()
    {
        foreach (Error err in errors)
        {
            if (err.name == "MAINTENANCE") return true;
        }
        return false;
    }

    //check differents erros level
    protected bool hasCriticalError()
    {
        foreach (Error err in errors)
        {
            // For example, errors named only REQUEST_SUCCESS are not critical, while an error with
            // any other name is.
            if (!minorErrors.Contains(err.name)) return true;
        }
        return false;
    }

    //get first error of the error stack
    public Error getFirstError()
    {
        if (errors.Count > 0) return errors[0];
        // With no errors, a fresh Error named "none" comes back rather than null.
        return new Error("none");
    }
    //--ERRORS MANGEMENT--

    //-- LOG --
    protected void log(string value)
    {
        if (!InitManager.StaticDebug) return;
        // Uses the runtime type name, so subclasses log under their own name.
        string className = GetType().ToString();
        Print.Log(className + " " + value, Color.cyan, true, false);
    }
}
