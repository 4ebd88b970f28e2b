/*
 * Turns Unity's per-frame Update into a tick callback; nothing runs before Listen or after
 * Unlisten clears it.
 */
using System;
using Acme.Gui;

namespace Lickster.Ui
{
    public sealed class Game : Prefab
    {
        Action                  _tick;

        public void Listen(Action tick)
        {
            _tick = tick;
        }

        void Update()
        {
            if (_tick != null) _tick();
        }

        public override void Unlisten()
        {
            _tick = null;
        }
    }
}
