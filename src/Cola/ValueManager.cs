/*
 * Connects values to the database through signals. The first registration of a value adds it to
 * the list and immediately loads its stored number into it. SaveValue copies a value's number into
 * the database and LoadValue copies the database number back into the value. Saving here only
 * changes memory; writing to PlayerPrefs takes ColaDataBase.Save.
 */
using System.Collections.Generic;

namespace Cola
{

    using Zenject;

    public class ValueManager : IInitializable, System.IDisposable
    {
        private readonly List<IValue> _values = new List<IValue>();
        private readonly ColaDataBase _dataBase;
        private readonly Signals.RegisterValue _registerValue;
        private readonly Signals.SaveValue _saveValue;
        private readonly Signals.LoadValue _loadValue;

        public ValueManager(ColaDataBase dataBase, Signals.RegisterValue registerValue, Signals.SaveValue saveValue, Signals.LoadValue loadValue)
        {
            _dataBase = dataBase;
            _registerValue = registerValue;
            _saveValue = saveValue;
            _loadValue = loadValue;
        }
        
        public void Initialize()
        {
            _registerValue.Listen(Register);
            _saveValue.Listen(Save);
            _loadValue.Listen(Load);
        }

        private void Register(IValue value)
        {
            // Duplicate registrations are ignored, so a value is loaded only on its first
            // registration.
            if (!_values.Contains(value))
            {
                _values.Add(value);
                Load(value);
            }
        }

        private void Save(IValue value)
        {
            _dataBase.Set(value);
        }

        private void Load(IValue value)
        {
            // For a guid the database has not seen, Get stores the value's current number and
            // returns it, so the value keeps its number.
            value.Value = _dataBase.Get(value);
        }

        public void Dispose()
        {
            _registerValue.Unlisten(Register);
            _saveValue.Unlisten(Save);
            _loadValue.Unlisten(Load);
        }
    }

}
