/*
 * A pin lock view: each pin click reports its index to the caller, who moves pins through MovePin.
 * One move runs at a time. When a pin finishes, SetReady rebuilds Queue from every pin's position
 * and hands it to the check callback. MarkSolved stops further moves.
 */
using Acme.Utils;
using System;
using UnityEngine;
using Acme.Gui;
using Obneria.Ui;

public class DoorLock : Prefab
{
    [SerializeField] private Pin[] _pins;
    [SerializeField] private GameObject _background;

    private Action<string> _onCheck;
    private bool _solved;
    private bool _ready = true;

    public string Queue { get; private set; }

    public void Listen(Action<int> onPin, Action onBack, Action<string> onCheck)
    {
        UIEventListenerHelper.ListenClick(_background, onBack);
        _onCheck = onCheck;
        var idx = 0;
        foreach (var pin in _pins)
        {
            UIEventListenerHelper.ListenClick(pin.gameObject, onPin, idx);
            idx++;
        }
    }

    public override void Unlisten()
    {
        UIEventListenerHelper.UnlistenClick(_background);
        foreach (var pin in _pins)
        {
            UIEventListenerHelper.UnlistenClick(pin.gameObject);
        }
    }

    public void MovePin(int index)
    {
        // Clicks during a running move or after solving are ignored; _ready comes back only
        // through SetReady.
        if (!_ready || _solved) return;
        _ready = false;
        _pins[index].ChangePosition(SetReady);
    }

    public void SetQueue()
    {
        Queue = string.Empty;
        foreach (var pin in _pins)
        {
            // Positions are appended in pin order, e.g. 1, 0, 2 gives "102".
            Queue += pin.Position;
        }
    }

    public void MarkSolved(bool state)
    {
        _solved = state;
    }

    public void ResetPins()
    {
        foreach (var pin in _pins)
        {
            pin.ResetPosition();
        }
    }

    public void SetReady()
    {
        SetQueue();
        _onCheck(Queue);
        _ready = true;
    }
}
