// Replacement for the Dishook package: sends a message to a Discord webhook. The JSON
// {"content":..,"username":..,"avatar_url":..} is posted with HttpClient without holding up the
// frame; a failed post is logged as an error at the next frame, and an address that is not
// http(s) is logged as an error at once, with nothing sent.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

public static class Dishook
{
    static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
    static readonly ConcurrentQueue<string> failures = new ConcurrentQueue<string>();

    // What was posted: the address and the JSON body.
    internal static readonly List<(string url, string json)> sent = new List<(string, string)>();

    static Dishook()
    {
        Engine.beginFrame.Add(() =>
        {
            while (failures.TryDequeue(out string error)) Debug.LogError(error);
        });
        Engine.onReset.Add(() => sent.Clear());
    }

    public static void Send(string message, string username, string avatarUrl, string webhookUrl)
    {
        if (!Uri.TryCreate(webhookUrl, UriKind.Absolute, out Uri uri) || uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
        {
            Debug.LogError("Dishook: \"" + webhookUrl + "\" is not a webhook address; the message was not sent.");
            return;
        }
        string json = JsonSerializer.Serialize(new Dictionary<string, string>
        {
            ["content"] = message,
            ["username"] = username,
            ["avatar_url"] = avatarUrl
        }, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        sent.Add((webhookUrl, json));
        _ = Post(uri, json);
    }

    static async Task Post(Uri uri, string json)
    {
        try
        {
            using var content = new StringContent(json, Encoding.UTF8, "application/json");
            using HttpResponseMessage response = await client.PostAsync(uri, content).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
                failures.Enqueue("Dishook: the webhook " + uri + " answered " + (int)response.StatusCode + " " + response.ReasonPhrase);
        }
        catch (Exception e)
        {
            failures.Enqueue("Dishook: could not post to the webhook " + uri + ": " + e.Message);
        }
    }
}
