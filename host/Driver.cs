using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    public class Driver
    {
        public string Execute(string line)
        {
            var words = (line ?? "").Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            var args = words.Skip(1).ToArray();
            try
            {
                switch (words[0])
                {
                    case "show": return Show();
                    case "click" when args.Length > 0: return Click(string.Join(" ", args));
                    case "type" when args.Length > 1: return Type(args[0], string.Join(" ", args.Skip(1)));
                    case "tap" when args.Length == 2: Tap(F(args[0]), F(args[1])); return "";
                    case "swipe" when args.Length == 4: Swipe(F(args[0]), F(args[1]), F(args[2]), F(args[3])); return "";
                    case "wait" when args.Length == 1: Wait(F(args[0])); return "";
                    case "offline": Application.SetReachability(NetworkReachability.NotReachable); return "";
                    case "online": Application.SetReachability(NetworkReachability.ReachableViaLocalAreaNetwork); return "";
                    case "prefs": return PlayerPrefs.Dump();
                    case "quit": return "";
                }
            }
            catch (FormatException)
            {
            }
            return "usage: show | click PATH | type PATH TEXT | tap X Y | swipe X1 Y1 X2 Y2 | wait S | offline | online | prefs | quit";
        }

        public string Show()
        {
            var text = new StringBuilder();
            var roots = UIRoot.list.Where(r => r != null && r.gameObject.activeInHierarchy).ToList();
            foreach (var root in roots)
                text.Append(Engine.Screen(root.transform));
            foreach (var go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || roots.Any(r => Under(go.transform, r.transform)))
                    continue;
                var parts = go.GetComponents<Component>().Select(c => c.DescribeForScreen()).Where(d => d != null).ToList();
                if (go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Collider2D>() != null)
                    text.Append(Engine.PathOf(go.transform)).Append(' ').Append(string.Join(" ", parts)).Append('\n');
            }
            return text.ToString().TrimEnd('\n');
        }

        public string Click(string path)
        {
            var found = Find(path);
            var clickable = found.Where(g => g.GetComponent<UIEventListener>()?.onClick != null).ToList();
            if (clickable.Count == 1)
            {
                var listener = clickable[0].GetComponent<UIEventListener>();
                Engine.Catch(() => listener.onClick(listener.gameObject));
                Engine.RunFrame();
                return "";
            }
            if (found.Count == 0)
                return "no active object at " + path;
            if (clickable.Count == 0)
                return path + " has no click listener";
            return "several match " + path + ":\n" + string.Join("\n", clickable.Select(g => Engine.PathOf(g.transform)));
        }

        public string Type(string path, string text)
        {
            var inputs = Find(path).Select(g => g.GetComponent<UIInput>()).Where(i => i != null).ToList();
            if (inputs.Count != 1)
                return inputs.Count == 0 ? "no active input at " + path : "several inputs match " + path;
            Engine.Catch(() => inputs[0].value = text);
            Engine.RunFrame();
            return "";
        }

        public void Tap(float x, float y)
        {
            var screen = ToScreen(x, y);
            Press(screen, true);
            Press(screen, false);
        }

        public void Swipe(float x1, float y1, float x2, float y2)
        {
            var from = ToScreen(x1, y1);
            var to = ToScreen(x2, y2);
            Press(from, true);
            for (var i = 1; i <= 5; i++)
                Press(Vector3.Lerp(from, to, i / 5f), true);
            Press(to, false);
        }

        public void Wait(float seconds) => Engine.Run(seconds);

        private static void Press(Vector3 screen, bool pressed)
        {
            Input.SetPointer(screen, pressed);
            Engine.RunFrame();
        }

        private static Vector3 ToScreen(float x, float y)
        {
            var camera = Camera.main;
            return camera == null ? new Vector3(x, y, 0f) : camera.WorldToScreenPoint(new Vector3(x, y, 0f));
        }

        private static List<GameObject> Find(string path)
        {
            var suffix = "/" + path.Trim('/');
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && ("/" + Engine.PathOf(g.transform)).EndsWith(suffix, StringComparison.Ordinal)).ToList();
        }

        private static bool Under(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
                if (t == root)
                    return true;
            return false;
        }

        private static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
    }
}
