// Stand-in for UnityWebRequest, over HttpClient.
using System.Net.Http;

namespace UnityEngine.Networking;

public class UnityWebRequest
{
    public enum Result { Success, ConnectionError, ProtocolError }

    static readonly HttpClient client = new();
    readonly HttpRequestMessage request;

    public Result result;
    public string error;
    public readonly DownloadHandler downloadHandler = new();

    UnityWebRequest(HttpRequestMessage request) => this.request = request;

    public static UnityWebRequest Get(string uri) => new(new HttpRequestMessage(HttpMethod.Get, uri));

    public static UnityWebRequest Post(string uri, string postData) =>
        new(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new StringContent(postData) });

    /// <summary>
    /// Sends at once and blocks, returning the request itself; Unity's returns an asynchronous
    /// operation that completes on later frames.
    /// </summary>
    public UnityWebRequest SendWebRequest()
    {
        try
        {
            var response = client.Send(request);
            downloadHandler.text = response.Content.ReadAsStringAsync().Result;
            response.EnsureSuccessStatusCode();
            result = Result.Success;
        }
        catch (HttpRequestException e)
        {
            result = e.StatusCode == null ? Result.ConnectionError : Result.ProtocolError;
            error = e.Message;
        }
        return this;
    }
}

public class DownloadHandler
{
    public string text;
}
