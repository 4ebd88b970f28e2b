/*
 * Serialized set of screen prefab references, one field per screen view type, which
 * LicksterSettings binds into the container.
 */
using System;
using Lickster.Ui;

namespace Lickster.Settings
{
    [Serializable]
    public class WindowsPrefabs
    {
        public Menu         Menu;
        public Name         Name;
        public Score        Score;
        public Game         Game;
        public CommingSoon  CommingSoon;
        public Ui.Settings  Settings;
        public Shop         Shop;
    }
}
