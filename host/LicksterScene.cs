using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Lickster;
using Lickster.Effects;
using Lickster.Settings;
using SdkProxy;
using UnityEngine;
using Widgets;
using Zenject;
using B = Host.Build;
using L = Lickster.Ui;

namespace Host
{
    // Lickster's scene as the editor would have saved it: UI root, players, window prefabs, installer assets.
    public static class LicksterScene
    {
        private const int Height = 1920;

        public static void Build()
        {
            B.Camera();

            var ui = B.Add<UIRoot>(B.Obj("UIRoot"), "_manualHeight", Height);
            B.Player<AudioPlayer>("AudioPlayer");
            B.Player<MusicPlayer>("MusicPlayer");

            var ease = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            var windows = new WindowsPrefabs
            {
                Menu = MenuWindow(),
                Name = NameWindow(),
                Score = PopUp<L.Score>("Score", body => With(Buttons(body, -200f, "_againButton", "Again", "_menuButton", "Menu", "_shareButton", "Share"),
                    "_score", Label("Score", body, "0", 250f), "_name", Label("Name", body, "", 150f), "_rank", Label("Rank", body, "", 50f))),
                Game = GameWindow(),
                CommingSoon = PopUp<L.CommingSoon>("CommingSoon", body => { Label("Text", body, "Coming soon"); return Buttons(body, -200f, "_back", "Back"); }),
                Settings = PopUp<L.Settings>("Settings", body => With(Buttons(body, -200f, "_back", "Back", "_rate", "Rate"),
                    "_sound", Toggle("Sound", body, 100f), "_music", Toggle("Music", body, 0f))),
                Shop = PopUp<L.Shop>("Shop", body => new object[] { "_textField", Input("Field", body, 100f),
                    "_playButton", Widget("Play", body, "play", 0f, -100f).gameObject, "_backButton", Widget("Back", body, "back", 0f, -250f).gameObject }),
            };
            var settings = B.Asset<LicksterSettings>(
                "_windowsPrefabs", windows,
                "_roundButton", new RoundButton.Settings { Duration = 0.2f, Ease = ease },
                "_popUp", new L.PopUp.Settings { Ease = ease, Duration = 0.4f },
                "_playMode", new PlayModeView.Settings { EaseBegin = ease, Ease = ease, LickingSounds = Clips("lick", 3), Oh = Clips("oh", 1), OhYeah = Clips("oh_yeah", 1) },
                "_music", new MusicPlayer.Settings { Themes = Clips("theme", 2, 60f) });
            var advertise = B.AdvertiseSettings();

            var context = B.Obj("SceneContext");
            var scene = B.Add<SceneContext>(context);
            scene.ScriptableObjectInstallers.Add(advertise);
            scene.ScriptableObjectInstallers.Add(settings);
            scene.Installers.Add(B.Add<AdvertiseInstaller>(context));
            scene.Installers.Add(B.Add<LicksterInstaller>(context, "_interface", ui,
                "_buttonSettings", new global::Widgets.Button.Settings { SoundOnPressed = B.Clip("click", 0.1f) }));
        }

        private static AudioClip[] Clips(string name, int count, float seconds = 0.5f) =>
            Enumerable.Range(1, count).Select(i => B.Clip(name + "_" + i, seconds)).ToArray();

        private static object[] With(object[] fields, params object[] more) => fields.Concat(more).ToArray();

        // ---- widgets ----

        private static UISprite Widget(string name, Transform parent, string sprite, float x = 0f, float y = 0f)
        {
            var go = B.Prefab(name, parent);
            go.transform.localPosition = new Vector3(x, y, 0f);
            return B.Add<UISprite>(go, "_spriteName", sprite);
        }

        private static UILabel Label(string name, Transform parent, string text, float y = 0f)
        {
            var go = B.Prefab(name, parent);
            go.transform.localPosition = new Vector3(0f, y, 0f);
            return B.Add<UILabel>(go, "_text", text);
        }

        private static UIInput Input(string name, Transform parent, float y) =>
            B.Add<UIInput>(Widget(name, parent, "field", 0f, y).gameObject, "_value", "");

        // A round button scales itself and its first child (the icon).
        private static RoundButton Round(string name, Transform parent, float y)
        {
            var go = Widget(name, parent, "button", 0f, y).gameObject;
            Widget("Icon", go.transform, name.ToLowerInvariant());
            return B.Add<RoundButton>(go);
        }

        // "_field", "Name", ...: a column of round buttons from y down.
        private static object[] Buttons(Transform parent, float y, params string[] pairs)
        {
            var fields = new object[pairs.Length];
            for (var i = 0; i < pairs.Length; i += 2)
            {
                fields[i] = pairs[i];
                fields[i + 1] = Round(pairs[i + 1], parent, y - 80f * i);
            }
            return fields;
        }

        // A toggle fades its first child (the "off" mark).
        private static ToggleButton Toggle(string name, Transform parent, float y)
        {
            var go = Widget(name, parent, name.ToLowerInvariant(), 0f, y).gameObject;
            Widget("Off", go.transform, "off");
            return B.Add<ToggleButton>(go);
        }

        // ---- windows ----

        private static L.Menu MenuWindow()
        {
            var root = B.Prefab("Menu").transform;
            Widget("Background", root, "menu_background");
            Widget("Logo", root, "logo", 0f, 700f);
            return B.Add<L.Menu>(root.gameObject, Buttons(root, 400f, "_play", "Play", "_settings", "Settings", "_gift", "Gift", "_mode", "Modes",
                "_trophy", "Trophy", "_growth", "Highscores", "_rate", "Rate", "_shop", "Shop", "_share", "Share"));
        }

        private static L.Name NameWindow()
        {
            var root = B.Prefab("Name").transform;
            Widget("Background", root, "name_background");
            return B.Add<L.Name>(root.gameObject, With(Buttons(root, -200f, "_playButton", "Play", "_backButton", "Back"), "_textField", Input("Field", root, 200f)));
        }

        // A pop-up: a dimming overlay and a body that scales in, holding the content.
        private static T PopUp<T>(string name, Func<Transform, object[]> content) where T : L.PopUp
        {
            var root = B.Prefab(name).transform;
            var overlay = Widget("Overlay", root, "overlay");
            overlay.color = new Color(0f, 0f, 0f, 0.6f);
            var body = B.Prefab("Body", root).transform;
            Widget("Panel", body, "panel");
            return B.Add<T>(root.gameObject, With(content(body), "_body", body, "_overlay", overlay));
        }

        // The round: arrows ride a conveyor from the bottom edge up to the top, the goal marks the oldest one's kind.
        private static L.Game GameWindow()
        {
            var root = B.Prefab("Game").transform;
            var background = B.Add<UI2DSprite>(B.Prefab("Background", root));
            var fruit = B.Add<UI2DSprite>(B.Prefab("Fruit", root));
            var message = Widget("Message", root, "message", 0f, 400f);
            var score = Label("Score", root, "0", Height / 2f - 60f);
            var bonus = B.Prefab("ScoreBonus", root);
            bonus.transform.localPosition = new Vector3(0f, Height / 2f - 160f, 0f);
            var track = B.Prefab("Track", root);
            track.transform.localPosition = new Vector3(0f, 40f - Height / 2f, 0f);
            var conveyor = B.Prefab("Conveyor", track.transform);
            var goals = B.Prefab("GoalBar", root);
            goals.transform.localPosition = new Vector3(300f, Height / 2f - 40f, 0f);
            var goal = Widget("Goal", goals.transform, "goal");
            B.Add<Readout>(goal.gameObject);

            var arrow = Widget("Arrow", null, "arrow");
            B.Add<Readout>(arrow.gameObject, "_arrow", true);

            var effect = B.Prefab("GestureEffect");
            var good = Animation(effect, "Good");
            var bad = Animation(effect, "Bad");
            B.Add<GestureView>(effect, "_good", good, "_bad", bad);

            var plus = Label("ScorePlus", null, "+3");
            var linear = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            B.Add<ScorePlusEffect>(plus.gameObject, "_color", linear, "_position", linear);

            B.Add<PlayModeView>(root.gameObject, "_message", message, "_background", background, "_fruit", fruit, "_score", score,
                "_conveyor", conveyor.transform, "_goal", goal.transform, "_scoreBonus", bonus,
                "_gesturePrefab", arrow.gameObject, "_gestureEffect", effect, "_scoreEffect", plus.gameObject);
            return B.Add<L.Game>(root.gameObject);
        }

        // One of the two animations on an effect object (it turns the object on and off): an arrow and a flash, hidden.
        private static GestureAnimation Animation(GameObject effect, string kind)
        {
            var sprites = new List<UISprite>();
            foreach (var part in new[] { "Arrow", "Flash" })
            {
                var sprite = Widget(kind + part, effect.transform, (kind + "_" + part).ToLowerInvariant());
                sprite.color = new Color(1f, 1f, 1f, 0f);
                sprite.transform.localScale = Vector3.zero;
                sprites.Add(sprite);
            }
            return B.Set(effect.AddComponent<GestureAnimation>(), "_gesture", sprites[0], "_effect", sprites[1],
                "_scale", Params(0.3f), "_scaleEffect", Params(0.4f), "_rotation", Params(0.4f), "_color", Params(0.2f));
        }

        private static GestureAnimation.AnimationParams Params(float duration) => new GestureAnimation.AnimationParams { Duration = duration };
    }

    // What the blank art would show, for `show`: which way a conveyor arrow points and how high it is, or where the goal sits.
    public class Readout : MonoBehaviour
    {
        [SerializeField] private bool _arrow;

        public override string DescribeForScreen()
        {
            var p = transform.position;
            if (!_arrow)
                return "x:" + Mathf.RoundToInt(transform.localPosition.x);
            var z = (Mathf.RoundToInt(transform.eulerAngles.z) % 360 + 360) % 360;
            return "points:" + (z == 90 ? "up" : z == 180 ? "left" : z == 270 ? "down" : "right") + " y:" + Mathf.RoundToInt(p.y);
        }
    }
}
