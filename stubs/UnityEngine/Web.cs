// Stand-in of the Unity engine (not Unity's code): WWW and WWWForm over HttpClient, which honours http_proxy and no_proxy.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>Starts the request at once; a URL it cannot reach gives error and empty bytes.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        volatile bool done;
        public byte[] bytes = new byte[0];
        public string error;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
            {
                error = "Cannot connect to destination host";
                done = true;
                return;
            }
            Engine.busy.Add(() => !done);
            Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = form == null ? await client.GetAsync(uri) : await client.PostAsync(uri, new FormUrlEncodedContent(form.fields));
                    bytes = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e) { error = e.Message; bytes = new byte[0]; }
                done = true;
            });
        }

        public bool isDone { get { return done; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    /// <summary>The load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(Engine.SceneName(sceneBuildIndex)); }
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene { name = Engine.ActiveScene }; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }
    /// <summary>
    /// Only delta is carried here, while Unity's PointerEventData also holds position, button and
    /// other pointer fields.
    /// </summary>
    public class PointerEventData : BaseEventData { public Vector2 delta; }
}
