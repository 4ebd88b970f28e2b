/*
 * A level-select button that shows a zero-padded label and a disabled overlay, and passes clicks
 * on only when enabled.
 */
using UnityEngine;
using Widgets;

namespace Obneria.Widgets
{
    public class LevelButton : Button
    {
        [SerializeField] UILabel _label;
        [SerializeField] GameObject _disabled;

        private bool _isEnabled;

        public void Set(int index, bool isEnabled)
        {
            
            _isEnabled = isEnabled;
            // Index 5 gives "005", 12 gives "012", and 123 gives "0123".
            _label.text = "0" + (index < 10 ? "0" + index : index.ToString());
            _disabled.SetActive(!isEnabled);
        }
        
        protected override void Click()
        {
            if (_isEnabled)
            {
                OnComplete();
            }
        }
    }
}
