using System.Collections.Generic;

namespace Acme.Gui
{
    /// <summary>
    /// Open screens, the first opened at the bottom. A pop-up leaves the screens under it on view.
    /// </summary>
    public class NavigationStackNoRoot
    {
        class Entry
        {
            public IUx Screen;
            public bool PopUp;
        }

        readonly List<Entry> _entries = new List<Entry>();

        public int Count
        {
            get { return _entries.Count; }
        }

        public IUx Top
        {
            get { return Count == 0 ? null : _entries[Count - 1].Screen; }
        }

        public IUx this[int index]
        {
            get { return _entries[index].Screen; }
        }

        /// <summary>
        /// Index of the lowest screen on view: the topmost window (pop-ups above it show too).
        /// </summary>
        public int FirstShown
        {
            get
            {
                var i = Count - 1;
                while (i > 0 && _entries[i].PopUp) i--;
                return i;
            }
        }

        public int IndexOf(IUx screen)
        {
            return _entries.FindIndex(x => ReferenceEquals(x.Screen, screen));
        }

        public void Push(IUx screen, bool popUp)
        {
            _entries.Add(new Entry { Screen = screen, PopUp = popUp });
        }

        public IUx Pop()
        {
            var top = Top;
            _entries.RemoveAt(Count - 1);
            return top;
        }
    }
}
