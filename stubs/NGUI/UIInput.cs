// Stand-in for NGUI: a text input whose value changes are reported, as typing raises them.
using System;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    [SerializeField] private string _value;

    public Action<string> onChange;

    public string value
    {
        get => _value;
        set
        {
            if (_value == value) return;
            _value = value;
            onChange?.Invoke(value);
        }
    }

    public override string DescribeForScreen() => "input:\"" + _value + "\"";
}
