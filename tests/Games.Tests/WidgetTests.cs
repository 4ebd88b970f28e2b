/*
 * Builds small scenes with Place helpers and drives them with swipes, pointer events and engine
 * time to check widget behaviour. The widgets covered are sliders, an event counter, a sound, an
 * analytics action, compass points, delayed scene loading, screen-ratio sizing and touch areas.
 * Place.Set is given member names paired with values, and Place.Counter returns a function that
 * reports how often a named event fired. Area is shared by the touch tests: it builds an event
 * system and a 4×4 touch object and wires four callbacks into a counts array ordered press, drag,
 * release, click.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Widgets;
using Widgets.Buttons;
using Xunit;

namespace Games.Tests
{
    public class WidgetTests : World
    {
        /// <summary>
        /// The rail sits at railX with a 4-wide constrain box, and the trigger value is 0.4.
        /// Dragging from 0 to 2 fires once and stays at 2 for both slider kinds. A falling slider
        /// dragged to only 1 fails once and returns to 0 within 0.5 seconds. From a rail at 1,
        /// dragging to 4 fires and ends at 3.
        /// </summary>
        [Theory]
        [InlineData(false, 0f, 2f, 1, 0, 2f)]
        [InlineData(true, 0f, 2f, 1, 0, 2f)]
        [InlineData(true, 0f, 1f, 0, 1, 0f)]
        [InlineData(false, 1f, 4f, 1, 0, 3f)]
        public void SliderFiresWhenDraggedFarEnough(bool falling, float railX, float toX, int fired, int failed, float endX)
        {
            var slider = Place.Room(r =>
            {
                var rail = Place.Go("Rail", r, railX).transform;
                var box = Place.Go("Constrain", rail).AddComponent<BoxCollider2D>();
                box.size = new Vector2(4, 0.1f);
                var go = Place.Go("Slider", rail);
                go.AddComponent<BoxCollider2D>();
                var s = falling ? Place.Set(go.AddComponent<FallingObject>(), "_duration", 0.3f) : go.AddComponent<SliderInput>();
                Place.Set(s, "_constrain", box, "_triggerValue", 0.4f);
            }).GetComponentInChildren<SliderInput>();
            var success = Place.Counter(slider, "_event");
            // A plain slider has no fail event, so its fail count is fixed at 0.
            var fail = falling ? Place.Counter(slider, "_failEvent") : () => 0;
            new Host.Driver().Swipe(railX, 0, toX, 0);
            Engine.Run(0.5f);
            Assert.Equal((fired, failed), (success(), fail()));
            Assert.Equal(new Vector3(endX, 0, 0), slider.transform.position);
        }

        [Fact]
        public void EventCounterFiresFromItsTarget()
        {
            // With a target count of 2, three increments must fire the event exactly twice.
            var counter = Place.Load(() => Place.Set(Place.Go("Counter").AddComponent<EventCounter>(), "_targetEventCount", 2));
            var fired = Place.Counter(counter, "_event");
            for (var i = 0; i < 3; i++) counter.IncrementCounter();
            Assert.Equal(2, fired());
        }

        [Fact]
        public void QuestSoundPlaysThroughTheAudioPlayer()
        {
            // A 4410-sample clip at 44100 Hz lasts 0.1 seconds, and playing it must print the
            // one-shot line naming "knock".
            var sound = Place.Room(r => Place.Set(Place.Go("Sound", r).AddComponent<QuestSound>(), "_clip", AudioClip.Create("knock", 4410, 1, 44100, false)))
                .GetComponentInChildren<QuestSound>();
            sound.PlaySound();
            Assert.True(Printed("[audio] one-shot knock"));
        }

        [Fact]
        public void AppmetricaActionReportsEachStepOnce()
        {
            // A fresh GUID as the step name ties the matching call string to this test alone.
            var step = System.Guid.NewGuid().ToString();
            var action = Place.Load(() => Place.Set(Place.Go("Action").AddComponent<AppmetricaAction>(), "_numbelLevel", "3", "_numbelStep", step, "_nameStep", "door"));
            action.SendAction();
            action.SendAction();
            // Two sends yield a single matching call, so a repeated step is not reported again.
            Assert.Single(Android.Java.Calls, c => c.Contains("{\"Level_number\":{\"3\":{\"" + step + "\":\"door\"}}}"));
        }

        [Fact]
        public void CompassPointFindsItsNeighbours()
        {
            CompassPoint a = null, b = null, c = null;
            Place.Load(() =>
            {
                b = Place.Go("B").AddComponent<CompassPoint>();
                c = Place.Go("C").AddComponent<CompassPoint>();
                // The list starts with null. GetDirection gives c's index 2 and -1 for a itself, b
                // counts as a neighbour and a does not.
                a = Place.Set(Place.Go("A").AddComponent<CompassPoint>(), "_neighbours", new System.Collections.Generic.List<CompassPoint> { null, b, c });
                return a;
            });
            Assert.Equal((2, -1), (a.GetDirection(c), a.GetDirection(a)));
            Assert.True(a.IsNeighbour(b));
            Assert.False(a.IsNeighbour(a));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SceneLoadingLoadsAfterItsDelay(bool async)
        {
            SceneManager.Register("next", () => Place.Go("Next"));
            // With a 1-second delay nothing is loaded at 0.9 seconds. By 1.2 seconds "Next" exists
            // and the loading object is destroyed, with and without the coroutine.
            var loading = Place.Load(() => Place.Set(Place.Go("Loading").AddComponent<SceneLoading>(), "_delay", 1f, "_level", "next", "_coroutine", async));
            Engine.Run(0.9f);
            Assert.Null(GameObject.Find("Next"));
            Engine.Run(0.3f);
            Assert.NotNull(GameObject.Find("Next"));
            Assert.True(loading == null);
        }

        [Fact]
        public void ScreenRatioSizesFromTheScreenWidth()
        {
            var rect = Place.Load(() =>
            {
                var go = Place.Go("Image");
                go.AddComponent<Image>().sprite = Place.Sprite("image", 300, 100);
                go.AddComponent<ScreenRatio>();
                return go.AddComponent<RectTransform>();
            });
            Engine.RunFrame();
            // The expected width assumes a 1080-wide screen: 1080 / 1.76 × 0.95 ≈ 582.95. At 720
            // wide the height is 720 / 1.76 × 0.95 / 3 ≈ 129.55, the 3 being the 300×100 sprite's
            // aspect ratio.
            Assert.Equal(1080 / 1.76f * 0.95f, rect.sizeDelta.x, 2);
            Screen.SetResolution(720, 1280, true);
            Engine.RunFrame();
            Assert.Equal(720 / 1.76f * 0.95f / 3, rect.sizeDelta.y, 2);
        }

        private static (MonoBehaviour, int[]) Area(Type type)
        {
            var counts = new int[4];
            var area = Place.Load(() =>
            {
                Place.Go("EventSystem").AddComponent<EventSystem>();
                var go = Place.Go("Touch");
                go.AddComponent<RectTransform>().sizeDelta = new Vector2(4, 4);
                return (MonoBehaviour)go.AddComponent(type);
            });
            string[] names = { "OnPress", "OnDrag", "OnRelease", "OnClick" };
            for (var i = 0; i < 4; i++)
            {
                // C# for-loop variables are shared across iterations, so the copy gives each
                // lambda its own slot index.
                var n = i;
                Place.Set(area, names[i], (Action<Vector2>)(p => counts[n]++));
            }
            return (area, counts);
        }

        /// <summary>
        /// A step of 0.05 moves too little to drag, so the release yields a click. A step of 1
        /// gives two drags and no click. The later press at (3,3) is expected to add no press,
        /// while its release still counts, giving 2 releases.
        /// </summary>
        [Theory]
        [InlineData(typeof(Ui.TouchArea), 0.05f, 0, 1)]
        [InlineData(typeof(Ui.TouchArea), 1f, 2, 0)]
        [InlineData(typeof(Ui.UiTouchArea), 0.05f, 0, 1)]
        [InlineData(typeof(Ui.UiTouchArea), 1f, 2, 0)]
        public void TouchAreaTurnsPointerIntoGestures(Type type, float step, int drags, int clicks)
        {
            var (_, counts) = Area(type);
            Place.Pointer(0, 0, true);
            Place.Pointer(step, 0, true);
            Place.Pointer(2 * step, 0, true);
            Place.Pointer(2 * step, 0, false);
            Place.Pointer(3, 3, true);
            Place.Pointer(3, 3, false);
            Assert.Equal(new[] { 1, drags, 2, clicks }, counts);
        }

        [Theory]
        [InlineData(typeof(Ui.TouchArea))]
        [InlineData(typeof(Ui.UiTouchArea))]
        public void TouchAreaHitTestsTheRegionSetOnIt(Type type)
        {
            var (area, counts) = Area(type);
            Place.Set(area, "_region", new GameObject("Region").AddComponent<Collider>());
            Place.Pointer(0, 0, true);
            Place.Pointer(0, 0, false);
            // No 3D ray strikes the region here, so the press is no hit: only the release is told.
            Assert.Equal(new[] { 0, 0, 1, 0 }, counts);
        }

        [Fact]
        public void ResetDraggingEndsTheDrag()
        {
            var (area, counts) = Area(typeof(Ui.UiTouchArea));
            Place.Pointer(0, 0, true);
            Place.Pointer(1, 0, true);
            ((Ui.UiTouchArea)area).ResetDragging();
            Place.Pointer(1.5f, 0, true);
            Place.Pointer(1.5f, 0, false);
            Assert.Equal(new[] { 1, 1, 1, 0 }, counts);
        }
    }
}
