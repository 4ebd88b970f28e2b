/*
 * Routes pointer input on each Tick. A click is converted by CursorPosition and passed to the
 * interact manager, and while a drag target is held it also receives the raw mouse position on
 * every tick. Drag sets that target, and Release clears it only when it is given the same object,
 * so releasing an older target cannot cancel a newer drag. When a location swap begins, every
 * registered interactable is cleared; Initialize and Dispose subscribe and unsubscribe that
 * handler.
 */
namespace Cola
{
    using Hundred;

    using UnityEngine;

    using Zenject;

    public class InputController : IInitializable, System.IDisposable
    {

        private readonly InputHelper _inputHelper;
        private readonly InteractManager _interactManager;
        private IOnDragging _onDragging;
        private readonly Cola.Signals.OnLocationSwapBegin _onLocationSwapBegin;

        [Inject]
        public InputController(InputHelper inputHelper, InteractManager interactManager, Signals.OnLocationSwapBegin onLocationSwapBegin)
        {
            _inputHelper = inputHelper;
            _interactManager = interactManager;
            _onLocationSwapBegin = onLocationSwapBegin;
        }

        public void Initialize()
        {
            _onLocationSwapBegin.Listen(Clear);
        }

        public void Clear()
        {
            _interactManager.Clear();
        }

        public void Tick()
        {
            if (_onDragging != null)
            {
                // The drag target gets the screen position from MousePosition, while Check gets
                // CursorPosition's converted point with z dropped by the Vector2 conversion.
                _onDragging.OnDragging(_inputHelper.MousePosition());
                if (_inputHelper.Click())
                {
                    _interactManager.Check(_inputHelper.CursorPosition());
                }
            }
            else
            {
                if (_inputHelper.Click())
                {
                    _interactManager.Check(_inputHelper.CursorPosition());
                }
            }
        }

        public void Drag(IOnDragging value)
        {
            _onDragging = value;
        }

        public void Release(IOnDragging value)
        {
            if (value == _onDragging)
            {
                _onDragging = null;
            }
        }

        public void Dispose()
        {
            _onLocationSwapBegin.Unlisten(Clear);
        }
    }

}
