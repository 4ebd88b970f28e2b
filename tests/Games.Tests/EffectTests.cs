/*
 * Checks the effect components by building each one inside a Place.Load callback and then driving
 * simulated time. Place.Set fills private serialized fields from alternating name and value pairs,
 * and Place.Counter returns a function that reads how often a named event has fired.
 * Engine.RunFrame or Engine.Run then advances the scene. The assertions read transforms,
 * SpriteRenderer colors, recorded native calls and printed log lines such as the "one-shot" audio
 * lines. No state is shared between tests apart from what the World base provides.
 */
using System.Linq;
using Abc;
using Obneria.Components;
using Obneria.Gameplay;
using UnityEngine;
using Xunit;

namespace Games.Tests
{
    public class EffectTests : World
    {
        /// <summary>
        /// Adds the SpriteRenderer before T so the renderer is already on the object when T is
        /// attached. The tests later read its color through GetComponent.
        /// </summary>
        private static T Sprite<T>(string name) where T : Component
        {
            var go = Place.Go(name);
            go.AddComponent<SpriteRenderer>();
            return go.AddComponent<T>();
        }

        [Fact]
        public void FadeInAndOutCallBack()
        {
            var fade = Place.Load(() => Sprite<Fade>("Fade"));
            var renderer = fade.GetComponent<SpriteRenderer>();
            // One frame runs before FadeIn so the component's start-of-life code has finished
            // first.
            Engine.RunFrame();
            int ins = 0, outs = 0;
            fade.FadeIn(() => ins++);
            // 1.6 s covers the whole fade-in. By then the callback has fired exactly once, the
            // object is inactive and alpha is 0, so FadeIn ends by hiding this overlay.
            Engine.Run(1.6f);
            Assert.Equal(1, ins);
            Assert.False(fade.gameObject.activeSelf);
            Assert.Equal(0f, renderer.color.a);

            // FadeOut works the other way: within 0.6 s the object is active again and opaque
            // black, and its callback has run once.
            fade.FadeOut(() => outs++);
            Engine.Run(0.6f);
            Assert.Equal(1, outs);
            Assert.True(fade.gameObject.activeSelf);
            Assert.Equal(Color.black, renderer.color);
        }

        [Fact]
        public void QuestColorGoesForwardAndBack()
        {
            // A 1 s linear tint toward red that starts by itself and then plays back again. Both
            // directions use the same linear curve.
            var color = Place.Load(() => Place.Set(Sprite<QuestColor>("Color"), "_endColor", new Color(1, 0, 0, 1), "_duration", 1f, "_playAtStart", true,
                "_loopBackwards", true, "_curve", AnimationCurve.Linear(0, 0, 1, 1), "_curveBackwards", AnimationCurve.Linear(0, 0, 1, 1)));
            var renderer = color.GetComponent<SpriteRenderer>();
            var forward = Place.Counter(color, "_event");
            var back = Place.Counter(color, "_eventBackwards");
            // At 1.05 s only the forward pass has ended: forward event 1, backward event 0.
            Engine.Run(1.05f);
            Assert.Equal((1, 0), (forward(), back()));
            // At 2.15 s in total the backward pass has also ended, so each event count is 1. The
            // color is back at white, the default SpriteRenderer color it started from.
            Engine.Run(1.1f);
            Assert.Equal((1, 1), (forward(), back()));
            Assert.Equal(Color.white, renderer.color);
        }

        [Fact]
        public void QuestMoveMovesThenRotates()
        {
            var move = Place.Load(() =>
            {
                // The second argument is the parent (null here), followed by x and y. The target
                // sits at (3, 2), which is the position asserted after the move.
                var target = Place.Go("Target", null, 3, 2);
                return Place.Set(Place.Go("Mover").AddComponent<QuestMove>(), "_targetPosition", target.transform, "_duration", 0.5f);
            });
            var done = Place.Counter(move, "_event");
            // Trigger starts the move, and 0.6 s is longer than the 0.5 s duration. The mover
            // therefore lands exactly on the target and raises _event once.
            move.Trigger();
            Engine.Run(0.6f);
            Assert.Equal(new Vector3(3, 2, 0), move.transform.position);
            Assert.Equal(1, done());
            // The rotation also finishes within 0.6 s and raises the same _event, which takes the
            // count from 1 to 2.
            move.RotateToAngle(90);
            Engine.Run(0.6f);
            Assert.Equal(90f, move.transform.eulerAngles.z, 3);
            Assert.Equal(2, done());
        }

        /// <summary>
        /// With _playBackwards true, the event fires once and the sprite ends fully transparent.
        /// With false, no event fires and alpha stays 1.
        /// </summary>
        [Theory]
        [InlineData(true, 1, 0f)]
        [InlineData(false, 0, 1f)]
        public void ScreamerScreamsAfterItsDelay(bool backwards, int events, float alpha)
        {
            var screamer = Place.Load(() =>
            {
                var s = Sprite<Screamer>("Screamer");
                s.gameObject.AddComponent<AudioSource>();
                return Place.Set(s, "_delay", 1f, "_scream", AudioClip.Create("scream", 44100, 1, 44100, false),
                    "_playBackwards", backwards, "_fadeIn", 0.5f, "_fadeOut", 0.5f);
            });
            var played = Place.Counter(screamer, "_event");
            // 0.9 s is still inside the 1 s delay, so nothing containing "scream" has been printed
            // yet. After 0.2 s more (1.1 s in total), the clip has played as a one-shot.
            Engine.Run(0.9f);
            Assert.False(Printed("scream"));
            Engine.Run(0.2f);
            Assert.True(Printed("one-shot scream"));
            // Two more seconds cover the 0.5 s fade-in and 0.5 s fade-out before the event count
            // and the final alpha are read.
            Engine.Run(2f);
            Assert.Equal(events, played());
            Assert.Equal(alpha, screamer.GetComponent<SpriteRenderer>().color.a);
        }

        [Theory]
        [InlineData(0, 2.194f, 2.397f)] // (2.5 cos 0.5, 5 sin 0.5) after 0.5 s
        [InlineData(1, 2f, 0.618f)] // half of the 2 + 1 + √5 loop: 0.618 up its second side
        public void HandheldLampMovesTheLightUntilTriggered(int pattern, float x, float y)
        {
            Transform light = null;
            SpriteRenderer darkness = null, scream = null;
            var lamp = Place.Load(() =>
            {
                var go = Place.Go("Lamp");
                Transform Part(string name) => Place.Go(name, go.transform).transform;
                light = Part("Light");
                darkness = Part("Darkness").gameObject.AddComponent<SpriteRenderer>();
                scream = Part("Scream").gameObject.AddComponent<SpriteRenderer>();
                darkness.gameObject.SetActive(false);
                scream.gameObject.SetActive(false);
                // Path points at (0,0), (2,0) and (2,1), which pattern 1 follows. Pattern 0
                // instead moves the light between the four edge markers passed below.
                var path = new[] { Place.Go("P0", null, 0, 0), Place.Go("P1", null, 2, 0), Place.Go("P2", null, 2, 1) }.Select(g => g.transform).ToArray();
                var curve = AnimationCurve.Linear(0, 0, 1, 1);
                return Place.Set(go.AddComponent<HandheldLamp>(), "_pattern", pattern, "_light", light, "_top", Part("Top"), "_bottom", Part("Bottom"),
                    "_left", Part("Left"), "_right", Part("Right"), "_path", path, "_darkness", darkness, "_screamer", scream,
                    "_darknessAnimation", curve, "_screamerAnimation", curve, "_source", go.AddComponent<AudioSource>(),
                    "_audioClip", AudioClip.Create("lamp scream", 4410, 1, 44100, false), "_numbelLevel", "4", "_numbelStep", "lamp", "_nameStep", "dark");
            });
            // Loading sends exactly one native call whose JSON nests _numbelLevel, then
            // _numbelStep, then _nameStep. Position is compared to 3 decimal places.
            Engine.Run(0.5f);
            Assert.Equal(x, light.localPosition.x, 3);
            Assert.Equal(y, light.localPosition.y, 3);
            Assert.Single(Android.Java.Calls, c => c.Contains("{\"Level_number\":{\"4\":{\"lamp\":\"dark\"}}}"));

            // Trigger stops the light. Within 1.1 s the darkness curve has reached opaque black,
            // the screamer child is active and the lamp clip has played.
            lamp.Trigger();
            Engine.Run(1.1f);
            var stopped = light.localPosition;
            Assert.Equal(Color.black, darkness.color);
            Assert.True(scream.gameObject.activeSelf);
            Assert.True(Printed("one-shot lamp scream"));
            // Another 0.2 s leaves the light exactly where it stopped, which shows that movement
            // does not resume after the trigger.
            Engine.Run(0.2f);
            Assert.Equal(stopped, light.localPosition);
        }

        [Fact]
        public void AnimationTestPlaysItsSequenceWhenTicked()
        {
            // With _play set, the sequence runs without an explicit start. After one frame the
            // sprite is nearly transparent, and after 1.1 s it sits at unit scale, turned 180
            // degrees and white.
            var test = Place.Load(() =>
            {
                var sprite = Place.Go("Sprite").AddComponent<SpriteRenderer>();
                return Place.Set(Place.Go("Test").AddComponent<AnimationTest>(), "_sprite", sprite, "_play", true);
            });
            var sprite = Place.Get<SpriteRenderer>(test, "_sprite");
            Engine.RunFrame();
            Assert.True(sprite.color.a < 0.1f);
            Engine.Run(1.1f);
            Assert.Equal(Vector3.one, sprite.transform.localScale);
            Assert.Equal(180f, sprite.transform.localEulerAngles.z, 3);
            Assert.Equal(Color.white, sprite.color);
        }

        /// <summary>
        /// Example: 12 pieces on a 4 by 3 area give 4 rows and 3 columns, and 4 × 3 = 12 covers
        /// every piece. The result is read as x = rows and y = cols.
        /// </summary>
        [Theory]
        [InlineData(12, 4, 3, 4, 3)]
        public void GetRowsAndColsCoversThePieces(float pieces, float w, float h, float rows, float cols)
        {
            var result = AnimationTest.GetRowsAndCols(pieces, w, h);
            Assert.Equal(rows, result.x, 3);
            Assert.Equal(cols, result.y, 3);
        }
    }
}
