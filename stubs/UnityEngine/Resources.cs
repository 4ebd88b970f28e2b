// Stand-in for the Unity engine: Resources (loads from the Resources folder beside the assembly), Sprite, Texture2D, TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] _images = { ".png", ".jpg", ".jpeg" };
        private static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

        static Resources()
        {
            Engine.Resetting += _loaded.Clear;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type type)
        {
            var key = type.Name + ":" + path;
            if (_loaded.TryGetValue(key, out var cached) && cached != null)
                return cached;
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('\\', '/'));
            var folder = Path.GetDirectoryName(full);
            if (!Directory.Exists(folder))
                return null;
            var name = Path.GetFileName(full);
            foreach (var file in Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == name).OrderBy(f => f, StringComparer.Ordinal))
            {
                var isImage = _images.Contains(Path.GetExtension(file).ToLowerInvariant());
                Object asset = null;
                if (isImage && type.IsAssignableFrom(typeof(Sprite)))
                    asset = LoadSprite(file);
                else if (isImage && type.IsAssignableFrom(typeof(Texture2D)))
                    asset = LoadTexture(file);
                else if (!isImage && type.IsAssignableFrom(typeof(TextAsset)) && Path.GetExtension(file) != ".meta")
                    asset = new TextAsset(File.ReadAllText(file));
                if (asset == null)
                    continue;
                asset.name = name;
                _loaded[key] = asset;
                return asset;
            }
            return null;
        }

        /// <summary>
        /// Frees nothing, not even the cache, and returns an already finished operation; Unity
        /// unloads unreferenced assets over later frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done();

        private static Sprite LoadSprite(string file)
        {
            var texture = LoadTexture(file);
            texture.name = Path.GetFileNameWithoutExtension(file);
            return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }

        private static Texture2D LoadTexture(string file)
        {
            var header = new byte[24];
            using (var stream = File.OpenRead(file))
                stream.ReadExactly(header, 0, (int)Math.Min(24, stream.Length));
            var png = header[1] == 'P' && header[2] == 'N' && header[3] == 'G';
            // Only PNG sizes come from the header; any other image gets a 1 by 1 texture, while
            // Unity keeps its real size.
            return png ? new Texture2D(BigEndian(header, 16), BigEndian(header, 20)) : new Texture2D(1, 1);
        }

        private static int BigEndian(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }
}
