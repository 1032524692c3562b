/*
 * Debt row for one Xml record and provider within a wallet. It holds original, pending and current
 * totals in MXN and USD, provider and bank data, and flags such as IsSelected, IsDeleteVisile and
 * IsRestoreVisible. It implements INotifyDataErrorInfo itself but not INotifyPropertyChanged, so
 * edits to its properties raise no change events; only its error list notifies.
 */
using Logic.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Logic.Models
{
    public class Debt : BaseModel, INotifyDataErrorInfo
    {
        public bool IsSelected { get; set; }
        public int Debt_Id { get; set; }
        public bool IsRequisition { get; set; }
        public string? ConceptCustom { get; set; }
        public int Xml_Id { get; set; }
        public int Wallet_ID { get; set; }
        public int Provider_ID { get; set; }
        public bool IsProvision { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime DateFactura { get; set; }
        public string? Folio { get; set; }
        public string? ProviderName { get; set; }
        /// <summary>
        /// TotalMXN, OriginalMXN and PendingMXN, with their USD twins, are independent stored
        /// values. Nothing here derives one from another.
        /// </summary>
        public double TotalMXN { get; set; }
        public double TotalUSD { get; set; }
        public double Bonus { get; set; }
        public double OriginalMXN { get; set; }
        public double OriginalUSD { get; set; }       
        public double PendingMXN { get; set; }
        public double PendingUSD { get; set; }
        public string? PaymentConcept { get; set; }
        public string? RFC { get; set; }
        public string? UUID { get; set; }
        public string? Moneda { get; set; }
        public bool IsImport { get; set; }
        public int GroupFile_ID { get; set; }
        public string? segmentoNegocio { get; set; }
        public string? UsuarioAutoriza { get; set; }
        public bool IsAduanal { get; set; }
        public bool IsServicios { get; set; }
        public string? BankName { get; set; }
        public string? Clabe { get; set; }
        public int IsXML { get; set; }
        public int IsPDF { get; set; }
        public bool IsFacturaProductor { get; set; }
        public bool IsPayment { get; set; }
        public bool IsDeleteVisile { get; set; }
        public bool IsRestoreVisible { get; set; }
        /// <summary>
        /// Maps each property name to its distinct messages. A key is created only with its first
        /// message, so lists are never empty and HasErrors equals having any key.
        /// </summary>
        private Dictionary<string, List<string>> _errors { get; } = new Dictionary<string, List<string>>();
        public bool HasErrors => _errors.Any();
        public event EventHandler<DataErrorsChangedEventArgs>? ErrorsChanged;

        public void AddError(string propertyName, string error)
        {
            if (!_errors.ContainsKey(propertyName))
                _errors[propertyName] = new List<string>();

            // A repeated message for the same property is skipped and raises no ErrorsChanged.
            // Adding a message to "Folio" twice leaves one entry and fires one event.
            if (!_errors[propertyName].Contains(error))
            {
                _errors[propertyName].Add(error);
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        public void ClearAllErrors()
        {
            // The keys are captured first because Clear empties the live key view. Without the
            // copy, no property would be told that its messages vanished.
            var properties = _errors.Keys.ToList();
            _errors.Clear();
            foreach (var prop in properties)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(prop));
            }
        }

        public IEnumerable GetErrors(string? propertyName)
        {
            // Null or empty returns all messages flattened: with two on "RFC" and one on "Folio",
            // it yields a list of three. A name with no messages yields null.
            if (string.IsNullOrEmpty(propertyName))
                return _errors.Values.SelectMany(x => x).ToList();

            return _errors.ContainsKey(propertyName) ? _errors[propertyName] : null!;
        }
    }
}
