// Stand-in for Unity's WWW: file:// reads the file, http(s) to localhost/127.0.0.1 downloads for real, other hosts fail; not Unity's code.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine;

public class WWW : IDisposable
{
    static readonly HttpClient http = new HttpClient();
    readonly CancellationTokenSource cancel = new CancellationTokenSource();
    readonly Task<(byte[], string)> task;
    public WWW(string url)
    {
        task = Task.FromResult(((byte[])null, "Cannot resolve destination host"));
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return;
        if (uri.IsFile)
            task = Task.FromResult(File.Exists(uri.LocalPath) ? (File.ReadAllBytes(uri.LocalPath), (string)null) : ((byte[])null, "Couldn't open file " + uri.LocalPath));
        else if ((uri.Scheme == "http" || uri.Scheme == "https") && uri.IsLoopback)
            task = Task.Run(() => Get(uri));
    }

    async Task<(byte[], string)> Get(Uri uri)
    {
        try
        {
            using var r = await http.GetAsync(uri, cancel.Token);
            var body = await r.Content.ReadAsByteArrayAsync();
            return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
        }
        catch (OperationCanceledException) { return (null, "Aborted"); }
        catch (Exception) { return (null, "Cannot connect to destination host"); }
    }

    public bool isDone => task.IsCompleted;
    public string error => isDone ? task.Result.Item2 : null;
    public byte[] bytes => isDone ? task.Result.Item1 ?? new byte[0] : new byte[0];
    public void Dispose() { cancel.Cancel(); }
}
