/*
 * Runs a WebClient GET or form POST as a thread-pool task, then blocks the calling thread for up
 * to Timeout milliseconds. The outcome reaches exactly one callback on that thread: the response
 * text, a timeout message, or the inner exception's message.
 */
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// 异步HTTP请求, 最多等待Timeout毫秒
/// </summary>
public class ClsHttpWebGet
{
    public delegate void RequestGetBack(string vGetHttpText);
    public delegate void RequestErrorBack(string vErrorInfo);

    public int Timeout = 10000;
    /// <summary>
    /// Only used in the timeout message; each request goes to vUrl.
    /// </summary>
    public string WebUrl = "";

    public void OpenHttp_Get_Async(string vUrl, RequestGetBack vGetBack, RequestErrorBack vErrorBack)
    {
        Wait(Task.Run(() => NewClient().DownloadString(vUrl)), vGetBack, vErrorBack);
    }

    public void OpenHttp_Post_Async(string vUrl, RequestGetBack vGetBack, string vPostData, RequestErrorBack vErrorBack)
    {
        Wait(Task.Run(() =>
        {
            WebClient myClient = NewClient();
            myClient.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            // Null post data is sent as an empty body.
            return myClient.UploadString(vUrl, vPostData ?? "");
        }), vGetBack, vErrorBack);
    }

    private static WebClient NewClient()
    {
        WebClient myClient = new WebClient();
        myClient.Encoding = Encoding.UTF8;
        return myClient;
    }

    private void Wait(Task<string> vRequest, RequestGetBack vGetBack, RequestErrorBack vErrorBack)
    {
        try
        {
            // On timeout the task is left running, and its later result or failure is never handed
            // to either callback.
            if (vRequest.Wait(Timeout))
                vGetBack(vRequest.Result);
            else
                vErrorBack("请求超时(" + Timeout + "ms): " + WebUrl);
        }
        catch (AggregateException ex)
        {
            // Task.Wait wraps the request's exception in an AggregateException, so the message
            // passed on is that of the first inner exception.
            vErrorBack(ex.InnerException.Message);
        }
    }
}
