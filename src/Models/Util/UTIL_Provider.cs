/*
 * Provider record for editing in bound views. Most setters go through SetField from BaseModelv2,
 * and any real change latches HasChange to true until it is set back explicitly. It keeps its own
 * per-property validation messages through AddError, ClearAllErrors, GetErrors and HasErrors.
 * Provider_ID, IsReliable, IsValid and ProviderName_Collate are auto-properties with no
 * notification.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Logic.Models.Util
{
    public class UTIL_Provider : BaseModelv2, INotifyDataErrorInfo
    {
        public int Provider_ID { get; set; }

        private string? _providerName;
        public string? ProviderName
        {
            get => _providerName;
            set
            {
                // Example: RFC null to ABC makes SetField return true, so HasChange becomes true.
                // Setting ABC again returns false, and true OR false keeps HasChange true. The
                // compound assignment still runs the HasChange setter each time, so a HasChange
                // event fires even when nothing changed.
                HasChange |= SetField(ref _providerName, value);
            }
        }

        private string? _rfc;
        public string? RFC
        {
            get => _rfc;
            set
            {
                HasChange |= SetField(ref _rfc, value);
            }
        }

        private bool _isForeign;
        public bool IsForeign
        {
            get => _isForeign;
            set
            {
                HasChange |= SetField(ref _isForeign, value);
            }
        }

        private bool _isAduanal;
        public bool IsAduanal
        {
            get => _isAduanal;
            set
            {
                HasChange |= SetField(ref _isAduanal, value);
            }
        }

        private bool _isServicios;
        public bool IsServicios
        {
            get => _isServicios;
            set
            {
                HasChange |= SetField(ref _isServicios, value);
            }
        }

        private string? _description;
        public string? Description
        {
            get => _description;
            set
            {
                HasChange |= SetField(ref _description, value);
            }
        }

        private string? _address;
        public string? Address
        {
            get => _address;
            set
            {
                HasChange |= SetField(ref _address, value);
            }
        }

        private string? _phone;
        public string? Phone
        {
            get => _phone;
            set
            {
                HasChange |= SetField(ref _phone, value);
            }
        }

        /// <summary>
        /// IsReliable is an auto-property, so changing it raises no PropertyChanged and never sets
        /// HasChange.
        /// </summary>
        public bool IsReliable { get; set; }

        private string? _conceptCustom;
        public string? ConceptCustom
        {
            get => _conceptCustom;
            set
            {
                HasChange |= SetField(ref _conceptCustom, value);
            }
        }

        private string? _bankName;
        public string? BankName
        {
            get => _bankName;
            set
            {
                HasChange |= SetField(ref _bankName, value);
            }
        }

        private string? _clabe;
        public string? Clabe
        {
            get => _clabe;
            set
            {
                HasChange |= SetField(ref _clabe, value);
            }
        }

        private string? _bankNameUSD;
        public string? BankNameUSD
        {
            get => _bankNameUSD;
            set
            {
                HasChange |= SetField(ref _bankNameUSD, value);
            }
        }

        private string? _clabeUSD;
        public string? ClabeUSD
        {
            get => _clabeUSD;
            set
            {
                HasChange |= SetField(ref _clabeUSD, value);
            }
        }

        private double _discountMXN;
        public double DiscountMXN
        {
            get => _discountMXN;
            set
            {
                // Doubles are compared with the default comparer, so assigning 5 over 5.0 changes
                // nothing. Any different value, however small the gap, counts as a change and
                // latches HasChange.
                HasChange |= SetField(ref _discountMXN, value);
            }
        }

        private double _discountUSD;
        public double DiscountUSD
        {
            get => _discountUSD;
            set
            {
                HasChange |= SetField(ref _discountUSD, value);
            }
        }

        /// <summary>
        /// IsValid is only stored. Nothing here computes it from the error list.
        /// </summary>
        public bool IsValid { get; set; }

        public bool _hasChange = false;
        /// <summary>
        /// Its setter always stores the value and raises PropertyChanged, even when the value is
        /// equal. It is the only way to reset the flag to false.
        /// </summary>
        public bool HasChange
        {
            get => _hasChange;
            set
            {
                _hasChange = value;
                OnPropertyChanged(nameof(HasChange));
            }
        }

        public bool _hasBookMark { get; set; }
        /// <summary>
        /// Notifies on every set like HasChange, but it is not treated as an edit: changing it
        /// never touches HasChange.
        /// </summary>
        public bool HasBookMark
        {
            get => _hasBookMark;
            set
            {
                _hasBookMark = value;
                OnPropertyChanged(nameof(HasBookMark));
            }
        }

        /// <summary>
        /// Stored apart from ProviderName. Nothing here keeps the two in step.
        /// </summary>
        public string? ProviderName_Collate { get; set; }

        /// <summary>
        /// Maps each property name to its distinct messages. A key appears only with its first
        /// message, so HasErrors is true exactly when any property has at least one message.
        /// </summary>
        private Dictionary<string, List<string>> _errors { get; } = new();
        public bool HasErrors => _errors.Any();

        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        public void AddError(string propertyName, string error)
        {
            if (!_errors.ContainsKey(propertyName))
                _errors[propertyName] = new List<string>();

            // A message already present for that property is skipped and raises no ErrorsChanged.
            if (!_errors[propertyName].Contains(error))
            {
                _errors[propertyName].Add(error);
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }

        }

        public void ClearAllErrors()
        {
            // The key names are copied before Clear, because afterward the live key view is empty.
            // Each former property then receives one ErrorsChanged while its messages are already
            // gone.
            var properties = _errors.Keys.ToList();
            _errors.Clear();
            foreach (var prop in properties)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(prop));
            }
        }

        public IEnumerable GetErrors(string? propertyName)
        {
            // Null or empty returns every message flattened into a new list: two on "RFC" and one
            // on "Clabe" give three entries.
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values.SelectMany(x => x).ToList();

            // A property without messages yields null rather than an empty sequence.
            return _errors.ContainsKey(propertyName) ? _errors[propertyName] : null!;
        }

    }
}
