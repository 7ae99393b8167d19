// Stand-in for Unity's engine (UnityEngine.dll): saved settings, resources, the web, sign-in and
// leaderboards, immediate GUI, sound and rendering, with only the members that the game's scripts
// call. There is no screen, sound device or game service here: those print what they would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using StbImageWriteSharp;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    /// <summary>
    /// Kept in the file that PLAYERPREFS_PATH names, by default under the user's settings folder.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "PlayerPrefs.json");
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Finds path plus any extension under the Resources folder beside the program.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(full);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
            {
                return null;
            }

            string name = Path.GetFileNameWithoutExtension(file);
            if (systemTypeInstance == typeof(TextAsset))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file) };
            }
            // An asset is no part of the scene, so its object stays inactive.
            GameObject asset = new GameObject(name);
            asset.SetActive(false);
            return asset.AddComponent(systemTypeInstance);
        }
    }

    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task request;

        /// <summary>
        /// Sends postData as a form-encoded POST.
        /// </summary>
        public WWW(string url, byte[] postData)
        {
            ByteArrayContent content = new ByteArrayContent(postData);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
            this.request = this.Post(url, content);
        }

        public string error { get; private set; }
        public string text { get; private set; }

        public bool isDone
        {
            get { return this.request.IsCompleted; }
        }

        private async Task Post(string url, HttpContent content)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, content);
                this.text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    this.error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                this.error = e.Message;
            }
        }

        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class Social
    {
        // The local platform that Unity uses where no game service is configured.
        public static Local Active = new Local();

        public static LocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowLeaderboardUI()
        {
            Active.ShowLeaderboardUI();
        }
    }

    /// <summary>
    /// Keeps the text that each OnGUI pass drew; drawn and Click, which clicks a button of the next
    /// pass, are host-side, not Unity's.
    /// </summary>
    public static class GUILayout
    {
        public static readonly List<string> drawn = new List<string>();
        private static string clicked;
        private static string clicking;

        public static void Click(string text)
        {
            clicked = text;
        }

        internal static void BeginPass()
        {
            drawn.Clear();
            clicking = clicked;
            clicked = null;
        }

        public static void Label(string text)
        {
            drawn.Add(text);
        }

        public static bool Button(string text)
        {
            drawn.Add(text);
            return text == clicking;
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound: " + this.name);
        }
    }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;

        // Fills the target with the background colour, black; the scene itself is not drawn.
        public void Render()
        {
            if (this.targetTexture != null)
            {
                Array.Clear(this.targetTexture.pixels, 0, this.targetTexture.pixels.Length);
            }
        }
    }

    public class RenderTexture : Object
    {
        internal readonly byte[] pixels;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.pixels = new byte[width * height * 3];
        }

        public static RenderTexture active { get; set; }
        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class Texture2D : Object
    {
        private readonly int width;
        private readonly int height;
        private readonly byte[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.pixels = new byte[width * height * 3];
        }

        // Copies the source rectangle of the active render texture to (destX, destY).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height && y + destY < this.height; y++)
            {
                int count = Math.Min((int)source.width, this.width - destX) * 3;
                Array.Copy(from.pixels, (((int)source.y + y) * from.width + (int)source.x) * 3, this.pixels, ((destY + y) * this.width + destX) * 3, count);
            }
        }

        // Unity uploads to the graphics card here; there is none.
        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new ImageWriter().WritePng(this.pixels, this.width, this.height, ColorComponents.RedGreenBlue, stream);
                return stream.ToArray();
            }
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public class LocalUser
    {
        public bool authenticated { get; private set; }

        // Signs the local player in; there is no account to check.
        public void Authenticate(Action<bool> callback)
        {
            this.authenticated = true;
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    public class Local
    {
        private readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        public LocalUser localUser { get; } = new LocalUser();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (this.localUser.authenticated)
            {
                if (!this.boards.ContainsKey(board))
                {
                    this.boards[board] = new List<long>();
                }
                this.boards[board].Add(score);
            }
            callback(this.localUser.authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("Leaderboards: " + this.boards.Count);
            foreach (KeyValuePair<string, List<long>> board in this.boards)
            {
                Console.WriteLine("  " + board.Key + ": " + string.Join(", ", board.Value.OrderByDescending(s => s)));
            }
        }
    }
}
