using System;
using System.Collections;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

/// <summary>
/// HTTP requests for the game, run as coroutines so the callbacks come back on the main thread.
/// </summary>
public class NetWorkMamager : MonoSingleton<NetWorkMamager>
{
    private static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Posts body as JSON to url on a background task and waits for it a frame at a time. Then
    /// calls onSuccess with the response text on a success status, else onFail with the status or
    /// the error.
    /// </summary>
    public IEnumerator PostByString(string url, byte[] body, Action<string> onSuccess, Action<string> onFail)
    {
        Task<string> request = Task.Run(async () =>
        {
            using (ByteArrayContent content = new ByteArrayContent(body))
            {
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                using (HttpResponseMessage response = await client.PostAsync(url, content))
                {
                    string text = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new HttpRequestException((int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                    return text;
                }
            }
        });
        while (!request.IsCompleted)
        {
            yield return null;
        }
        if (request.Status == TaskStatus.RanToCompletion)
        {
            onSuccess?.Invoke(request.Result);
        }
        else
        {
            onFail?.Invoke(request.Exception != null ? request.Exception.GetBaseException().Message : "request cancelled");
        }
    }
}
