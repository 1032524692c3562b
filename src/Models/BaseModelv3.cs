/*
 * Combines the audit fields with change notification and per-property validation messages. Callers
 * add messages with AddError and remove them all with ClearAllErrors. Binding code reads them
 * through HasErrors and GetErrors and learns of each change through ErrorsChanged. SetField works
 * as in BaseModelv2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Logic.Models
{
    public class BaseModelv3 : System.ComponentModel.INotifyDataErrorInfo, System.ComponentModel.INotifyPropertyChanged
    {
        
        public int IdUserCreated { get; set; }
        public Nullable<int> IdUserModified { get; set; }
        public DateTime TimeSpan { get; set; }
        public Nullable<System.DateTime> UpdateTime { get; set; }

        
        /// <summary>
        /// Maps each property name to its distinct messages. A key is created only together with
        /// its first message, so no list is ever empty and HasErrors is true exactly when any key
        /// exists.
        /// </summary>
        private Dictionary<string, List<string>> _errors { get; } = new Dictionary<string, List<string>>();
        public bool HasErrors => _errors.Any();
        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        public void AddError(string propertyName, string error)
        {
            if (!_errors.ContainsKey(propertyName))
                _errors[propertyName] = new List<string>();

            // A message already stored for the same property is ignored and raises no
            // ErrorsChanged.
            if (!_errors[propertyName].Contains(error))
            {
                _errors[propertyName].Add(error);
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void ClearAllErrors()
        {
            // The keys are copied before Clear because the live key view would be empty afterward,
            // leaving nothing to notify. Each former property then gets one event, raised after
            // the data is already empty.
            var properties = _errors.Keys.ToList();
            _errors.Clear();
            foreach (var prop in properties)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(prop));
            }
        }

        public IEnumerable GetErrors(string? propertyName)
        {
            // A null or empty name asks for every message of every property, flattened into one
            // new list. A name with no messages yields null.
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values.SelectMany(x => x).ToList();

            return _errors.ContainsKey(propertyName) ? _errors[propertyName] : null!;
        }

        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}
