using System.Collections.Generic;
using Backpack;
using Cola.Components;
using Common;
using Obneria;
using Obneria.Components;
using Obneria.Gameplay;
using Obneria.Helpers;
using Obneria.Helpers.Enums;
using Obneria.Installers;
using Obneria.Settings;
using Obneria.Ui;
using Obneria.Widgets;
using SdkProxy;
using UnityEngine;
using UnityEngine.Events;
using Widgets;
using Widgets.Buttons;
using Zenject;
using B = Host.Build;

namespace Host
{
    // Obneria's scene as the editor would have saved it: objects, window and room prefabs, installer assets.
    public static class ObneriaScene
    {
        public const int Rooms = 30;
        public const string CodePassword = "1234", OtherPassword = "2580", CompassPassword = "NE", PinsPassword = "122", CurbstonePassword = "123";

        public static void Build()
        {
            B.Camera();

            var ui = B.Add<UIRoot>(B.Obj("UIRoot"));
            B.Player<AudioPlayer>("AudioPlayer");
            B.Player<MusicPlayer>("MusicPlayer");

            var game = B.Obj("Game");
            B.Add<GameRoom>(game);
            var background = B.Obj("RoomBackground", game.transform);
            B.Add<RoomBackground>(background,
                "_wall", Art(B.Obj("Wall", background.transform), 0f, 3f),
                "_floor", Art(B.Obj("Floor", background.transform), 0f, -7f),
                "_door", Art(B.Obj("DoorArt", background.transform), 0f, 1f),
                "_plinthLeft", Art(B.Obj("PlinthLeft", background.transform), -4.5f, -5f),
                "_plinthRight", Art(B.Obj("PlinthRight", background.transform), 4.5f, -5f));
            var fadeRenderer = Art(B.Obj("Fade", game.transform), 0f, 0f);
            fadeRenderer.sprite = B.Sprite("fade");
            fadeRenderer.transform.localScale = new Vector3(10.8f, 19.2f, 1f);
            var fade = B.Add<Fade>(fadeRenderer.gameObject);
            var rooms = B.Add<RoomController>(game, "_fade", fade, "_levelSwapSound", B.Clip("level_swap"));

            var levels = new RoomScene[Rooms];
            for (var i = 0; i < Rooms; i++)
                levels[i] = Room(i);

            var settings = B.Asset<ObneriaSettings>(
                "_windows", MakeWindows(),
                "_roomsData", B.Asset<RoomsData>("_levels", levels),
                "_tipsData", B.Asset<TipsData>(),
                "_buttonSettings", new global::Widgets.Button.Settings { SoundOnPressed = B.Clip("click", 0.1f) },
                "_musicSettings", new MusicPlayer.Settings { Themes = new[] { B.Clip("theme_1", 60f), B.Clip("theme_2", 60f) } },
                "_audioSettings", new AudioPlayer.Settings());
            var advertise = B.AdvertiseSettings();

            var context = B.Obj("SceneContext");
            var scene = B.Add<SceneContext>(context);
            scene.ScriptableObjectInstallers.Add(settings);
            scene.ScriptableObjectInstallers.Add(advertise);
            scene.Installers.Add(B.Add<InventoryInstaller>(context, "_items", MakeItems()));
            scene.Installers.Add(B.Add<AdvertiseInstaller>(context));
            scene.Installers.Add(B.Add<ObneriaInstaller>(context, "_roomController", rooms, "_interface", ui));
        }

        // The backpack's things: a key, two parts that build a knife, and the knife.
        private static Items MakeItems()
        {
            var list = new[] { MakeItem("key", ThingUse.Use, ""), MakeItem("handle", ThingUse.Build, "knife"), MakeItem("blade", ThingUse.Build, "knife"), MakeItem("knife", ThingUse.Use, "") };
            var items = B.Asset<Items>("List", list, "Recipes", new Recipe[0]);
            ((ISerializationCallbackReceiver)items).OnAfterDeserialize();
            return items;
        }

        private static Item MakeItem(string uid, ThingUse use, string builds)
        {
            var item = B.Set(new Item { Use = use, Icon = uid, ItemForBuild = builds, Parametres = new Parametres() }, "_uid", uid);
            item.OnAfterDeserialize();
            return item;
        }

        // Room N (0-based): every thing and lock of the game; odd rooms mirror the even layout.
        private static RoomScene Room(int n)
        {
            var root = B.Prefab("Room" + (n + 1).ToString("d2"));
            var room = B.Add<RoomScene>(root, "_background", new RoomBackground.Background { Wall = 1, Floor = 1, Door = 1, Plinth = 1 });
            var side = n % 2 == 0 ? 1f : -1f;
            var level = (n + 1).ToString("d3");
            System.Func<string, float, float, GameObject> at = (name, x, y) => Thing(name, root.transform, side * x, y);

            B.Add<ItemInstance>(at("Key", -3.6f, 7f), "_item", new ThingType("key"));
            B.Add<ItemInput>(at("Door", -1.2f, 7f), "_item", new ThingType("key"), "_numbelLevel", level, "_event", Call(room, "EndLevel"));
            var locked = B.Add<QuestButton>(at("LockedDoor", 1.2f, 7f), "_locked", true, "_door", true, "_event", Call(room, "EndLevel"));
            B.Add<ItemInstance>(at("Handle", 3.6f, 7f), "_item", new ThingType("handle"));
            B.Add<ItemInstance>(at("Blade", -3.6f, 4.5f), "_item", new ThingType("blade"));

            var unlocks = new List<GameObject>();
            System.Func<string, GameObject> opened = name =>
            {
                var mark = Thing(name + "Open", root.transform, side * (-4.2f + 1.2f * unlocks.Count), -4f, false);
                mark.SetActive(false);
                unlocks.Add(mark);
                return mark;
            };
            var code = Lock(at("CodeLock", -1.2f, 4.5f), Dialogs.Codelock, PuzzleTypes.CodeLockController, n + "-code", CodePassword, opened("Code"));
            code.AddPersistentCall(locked, "SetLocked", false);
            // The other code pad finds its trigger by the uid "CodeOther"; the type matches no puzzle, so no other pad takes it.
            Lock(at("OtherCodeLock", 1.2f, 4.5f), Dialogs.CodelockOther, (PuzzleTypes)(-1), "CodeOther", OtherPassword, opened("OtherCode"));
            Lock(at("CompassLock", 3.6f, 4.5f), Dialogs.CompassLock, PuzzleTypes.CompassLockController, n + "-compass", CompassPassword, opened("Compass"));
            Lock(at("WiresLock", -3.6f, 2f), Dialogs.WiresLock, PuzzleTypes.WiresLockController, n + "-wires", "", opened("Wires"));
            Lock(at("RingLock", -1.2f, 2f), Dialogs.RingLock, PuzzleTypes.RingLockController, n + "-ring", "", opened("Ring"));
            Lock(at("PinsLock", 1.2f, 2f), Dialogs.DoorLock, PuzzleTypes.DoorLockController, n + "-pins", PinsPassword, opened("Pins"));
            Lock(at("BarleyBreakLock", 3.6f, 2f), Dialogs.BarleyBreakLock, PuzzleTypes.BarleyBreakLockController, n + "-barley", "", opened("BarleyBreak"));

            // The curbstone: its trigger starts listening before the pad asks for it, and three scene buttons feed digits.
            var curbstone = Thing("Curbstone", root.transform, side * -3.6f, -0.5f, false);
            B.Add<LockTrigger>(curbstone, "_uid", n + "-curbstone", "_dialog", PuzzleTypes.CurbstoneLockController,
                "_password", CurbstonePassword, "_event", Call(opened("Curbstone"), "SetActive", true));
            var pad = B.Add<CurbstoneLock>(curbstone);
            for (var digit = 1; digit <= 3; digit++)
                B.Add<QuestButton>(at("Number" + digit, -3.6f + 2.4f * digit, -0.5f), "_event", Call(pad, "SendNumber", digit.ToString()));
            // Each value gets its own guid, as the editor gives one to every value component.
            foreach (var value in root.GetComponentsInChildren<Cola.AbstractValue>(true))
                B.Set(value, "_guid", B.Set(new Cola.Guid(), "_value", root.name + "/" + value.name + "/" + value.GetType().Name));
            return room;
        }

        private static UnityEvent Lock(GameObject go, Dialogs dialog, PuzzleTypes type, string uid, string password, GameObject opened)
        {
            var opener = B.Add<DialogOpener>(go, "_dialogs", dialog);
            B.Add<QuestButton>(go, "_event", Call(opener, "OpenDialog"));
            var unlock = Call(opened, "SetActive", true);
            B.Add<LockTrigger>(go, "_uid", uid, "_dialog", type, "_password", password, "_event", unlock);
            return unlock;
        }

        private static GameObject Thing(string name, Transform parent, float x, float y, bool collider = true)
        {
            var go = B.Prefab(name, parent);
            Art(go, x, y).sprite = B.Sprite(name.ToLowerInvariant());
            if (collider)
                B.Add<BoxCollider2D>(go).size = new Vector2(1.6f, 1.6f);
            return go;
        }

        private static SpriteRenderer Art(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0f);
            return B.Add<SpriteRenderer>(go);
        }

        private static UnityEvent Call(Object target, string method, object argument = null)
        {
            var e = new UnityEvent();
            e.AddPersistentCall(target, method, argument);
            return e;
        }

        // ---- window prefabs ----

        private static Windows MakeWindows()
        {
            return new Windows
            {
                Menu = MenuWindow(),
                Levels = LevelsWindow(),
                Options = OptionsWindow(),
                Tips = TipsWindow(),
                Game = GameWindow(),
                LevelEnd = LevelEndWindow(),
                Pause = PauseWindow(),
                CodelockView = CodeLockWindow(),
                RingLock = RingLockWindow(),
                DoorLock = DoorLockWindow(),
                WiresLock = WiresLockWindow(),
                CompassLock = CompassLockWindow(),
                BarleyBreakLock = BarleyBreakWindow(),
            };
        }

        private static LevelEnd LevelEndWindow()
        {
            var root = B.Prefab("LevelEnd").transform;
            return B.Add<LevelEnd>(root.gameObject, "_continue", Push("Continue", root), "_menu", Push("Menu", root));
        }

        private static RingLock RingLockWindow()
        {
            var root = B.Prefab("RingLock").transform;
            return B.Add<RingLock>(root.gameObject, "_background", Clickable("Background", root),
                "_outerRing", Clickable("OuterRing", root), "_middleRing", Clickable("MiddleRing", root), "_innerRing", Clickable("InnerRing", root));
        }

        private static PushButton Push(string name, Transform parent)
        {
            var go = Widget(name, parent, name.ToLowerInvariant()).gameObject;
            return B.Add<PushButton>(go);
        }

        private static GameObject Clickable(string name, Transform parent) => Widget(name, parent, name.ToLowerInvariant()).gameObject;

        private static UISprite Widget(string name, Transform parent, string sprite, float x = 0f, float y = 0f)
        {
            var go = B.Prefab(name, parent);
            go.transform.localPosition = new Vector3(x, y, 0f);
            return B.Add<UISprite>(go, "_spriteName", sprite);
        }

        private static UILabel Label(string name, Transform parent, string text = "")
        {
            return B.Add<UILabel>(B.Prefab(name, parent), "_text", text);
        }

        private static ToggleButton Toggle(string name, Transform parent)
        {
            var go = Widget(name, parent, name.ToLowerInvariant()).gameObject;
            Widget("Off", go.transform, "off");
            return B.Add<ToggleButton>(go);
        }

        private static Menu MenuWindow()
        {
            var root = B.Prefab("Menu").transform;
            return B.Add<Menu>(root.gameObject, "_background", Widget("Background", root, "menu_background"), "_logo", Widget("Logo", root, "logo"),
                "_play", Push("Play", root), "_levels", Push("Levels", root), "_settings", Push("Settings", root));
        }

        private static Obneria.Ui.Levels LevelsWindow()
        {
            var root = B.Prefab("Levels").transform;
            var back = Push("Back", root);
            var panel = B.Prefab("Grid", root);
            var buttons = new LevelButton[Rooms];
            for (var i = 0; i < Rooms; i++)
            {
                var go = Widget("Level" + (i + 1).ToString("d2"), panel.transform, "level", -300f + 150f * (i % 5), 500f - 150f * (i / 5)).gameObject;
                var locked = Widget("Locked", go.transform, "lock").gameObject;
                buttons[i] = B.Add<LevelButton>(go, "_label", Label("Label", go.transform), "_disabled", locked);
            }
            return B.Add<Obneria.Ui.Levels>(root.gameObject, "_back", back, "_buttonBack", back.GetComponent<UISprite>(),
                "_levels", buttons, "_levelsPanel", B.Add<UIPanel>(panel));
        }

        private static Options OptionsWindow()
        {
            var root = B.Prefab("Options").transform;
            return B.Add<Options>(root.gameObject, "_background", Widget("Background", root, "options_background"), "_logo", Widget("Logo", root, "logo"),
                "_back", Push("Back", root), "_sound", Toggle("Sound", root), "_music", Toggle("Music", root));
        }

        private static Pause PauseWindow()
        {
            var root = B.Prefab("Pause").transform;
            return B.Add<Pause>(root.gameObject, "_background", Widget("Background", root, "pause_background"), "_logo", Widget("Logo", root, "logo"),
                "_back", Push("Resume", root), "_menu", Push("Menu", root), "_sound", Toggle("Sound", root), "_music", Toggle("Music", root));
        }

        private static Obneria.Ui.Tips TipsWindow()
        {
            var root = B.Prefab("Tips").transform;
            var offer = B.Prefab("Offer", root);
            var hint = B.Prefab("Hint", root);
            hint.SetActive(false);
            var noInet = B.Prefab("NoInternet", root);
            noInet.SetActive(false);
            Label("Text", noInet.transform, "No internet connection");
            return B.Add<Obneria.Ui.Tips>(root.gameObject, "_getTipsObject", offer, "_tipTextObject", hint, "_noInet", noInet,
                "_getTip", Push("GetTip", offer.transform), "_getTipText", Label("Text", offer.transform),
                "_tipText", Label("Text", hint.transform), "_closeButton", Push("Close", root), "_noInetButton", Push("Ok", noInet.transform));
        }

        private static Obneria.Ui.Game GameWindow()
        {
            var root = B.Prefab("Game").transform;
            var cells = new Obneria.Ui.Cell[3];
            for (var i = 0; i < cells.Length; i++)
            {
                var cell = Widget("Cell" + (i + 1), root, "cell", -150f + 150f * i, -850f).transform;
                cells[i] = B.Add<Obneria.Ui.Cell>(cell.gameObject, "_mark", Widget("Mark", cell, "selected"), "_icon", Widget("Icon", cell, ""), "_button", Push("Button", cell));
            }
            return B.Add<Obneria.Ui.Game>(root.gameObject, "_pause", Push("Pause", root), "_tips", Push("Tips", root),
                "_fade", Widget("Fade", root, "fade"), "_cells", cells);
        }

        private static CodeLock CodeLockWindow()
        {
            var root = B.Prefab("CodeLock").transform;
            var digits = new GameObject[10];
            for (var i = 0; i < 10; i++)
                digits[i] = Clickable("Digit" + i, root);
            return B.Add<CodeLock>(root.gameObject, "_back", Clickable("Background", root), "_reset", Clickable("Reset", root),
                "_nums", digits, "_screen", Label("Screen", root));
        }

        private static global::DoorLock DoorLockWindow()
        {
            var root = B.Prefab("DoorLock").transform;
            var pins = new Pin[PinsPassword.Length];
            for (var i = 0; i < pins.Length; i++)
                pins[i] = B.Add<Pin>(Widget("Pin" + (i + 1), root, "pin", -100f + 100f * i, 80f).gameObject);
            return B.Add<global::DoorLock>(root.gameObject, "_background", Clickable("Background", root), "_pins", pins);
        }

        private static WiresLock WiresLockWindow()
        {
            var root = B.Prefab("WiresLock").transform;
            var fields = new List<object> { "_background", Clickable("Background", root) };
            foreach (var colour in new[] { "Red", "Blue", "Green", "Yellow" })
            {
                fields.AddRange(new object[] { "_" + colour.ToLowerInvariant() + "Hole", Clickable(colour + "Hole", root), "_" + colour.ToLowerInvariant() + "Wire", Clickable(colour + "Wire", root) });
                foreach (var state in new[] { "On", "Select" })
                {
                    var go = Clickable(colour + "Wire" + state, root);
                    go.SetActive(false);
                    fields.AddRange(new object[] { "_" + colour.ToLowerInvariant() + "Wire" + state, go });
                }
            }
            return B.Add<WiresLock>(root.gameObject, fields.ToArray());
        }

        private static CompassLock CompassLockWindow()
        {
            var root = B.Prefab("CompassLock").transform;
            var names = new[] { "C", "N", "E", "S", "W" };
            var places = new[] { Vector2.zero, new Vector2(0f, 150f), new Vector2(150f, 0f), new Vector2(0f, -150f), new Vector2(-150f, 0f) };
            var points = new CompassPoint[names.Length];
            for (var i = 0; i < names.Length; i++)
                points[i] = B.Add<CompassPoint>(Widget("Point" + names[i], root, "point", places[i].x, places[i].y).gameObject, "_character", names[i]);
            // The centre neighbours every point; each outer point neighbours the centre and the two beside it.
            for (var i = 0; i < names.Length; i++)
            {
                var near = i == 0 ? new List<CompassPoint> { points[1], points[2], points[3], points[4] }
                    : new List<CompassPoint> { points[0], points[(i + 2) % 4 + 1], points[i % 4 + 1] };
                B.Set(points[i], "_neighbours", near);
            }
            return B.Add<CompassLock>(root.gameObject, "_background", Clickable("Background", root), "_ball", Clickable("Ball", root),
                "_points", points, "_startPoint", points[0]);
        }

        private static BarleyBreakLock BarleyBreakWindow()
        {
            var root = B.Prefab("BarleyBreak").transform;
            var tiles = new ButtonBarleyBreak[16];
            for (var i = 0; i < 16; i++)
                tiles[i] = B.Add<ButtonBarleyBreak>(Widget("Tile" + i, root, "tile_" + i, i % 4 * 156, -(i / 4) * 156).gameObject, "_number", i);
            return B.Add<BarleyBreakLock>(root.gameObject, "_background", Clickable("Background", root), "_cells", tiles);
        }
    }
}
