/*
 * Carries the same audit fields as BaseModel and adds property-change notification. Derived
 * classes send their setters through SetField, which raises PropertyChanged only when a value
 * really differs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Logic.Models
{
    public class BaseModelv2 : System.ComponentModel.INotifyPropertyChanged
    {
        public int IdUserCreated { get; set; }
        public Nullable<int> IdUserModified { get; set; }
        public DateTime TimeSpan { get; set; }
        public Nullable<System.DateTime> UpdateTime { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the name of the calling property, so a setter can call this
        /// without arguments.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true after it stores the value and raises the event. If
        /// EqualityComparer&lt;T&gt;.Default finds the old and new values equal, it stores nothing,
        /// raises nothing and returns false.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

    }
}
