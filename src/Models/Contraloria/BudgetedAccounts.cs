/*
 * Bindable row of a budget account: an annual figure, twelve monthly amounts, department and year
 * data, and an authorization status string. Every property setter goes through SetProperty, which
 * stores the value and raises PropertyChanged only when the value differs from the current one.
 * The two commands built in the constructor set the status to a fixed approved or rejected text,
 * so a view bound to Autorizada sees that change through the same notification path.
 */
using Logic.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;

namespace Logic.Models.Contraloria
{
    public class BudgetedAccounts: INotifyPropertyChanged
    {
        private int _IdBudget;
        private string _Cuenta;
        private decimal _Presupuestado;
        private decimal _Enero;
        private decimal _Febrero;
        private decimal _Marzo;
        private decimal _Abril;
        private decimal _Mayo;
        private decimal _Junio;
        private decimal _Julio;
        private decimal _Agosto;
        private decimal _Septiembre;
        private decimal _Octubre;
        private decimal _Noviembre;
        private decimal _Diciembre;
        private string _Autorizada;
        private int _IdDepartment;
        private int _IdDepartmentBudget;
        private string _NameDepartmentBudget;
        private string _Description;
        /// <summary>
        /// Backs IsEnabledCBU. The event carries the name IsEnabledCBU, not this field's name,
        /// because SetProperty takes the caller's member name.
        /// </summary>
        private bool _IsEnabledCB;
        private int _YearExercise;
        private string _CuentaMaestra;
        private string _Commentary;

        public ICommand AprobarCommand { get; }
        public ICommand RechazarCommand { get; }
        /// <summary>
        /// Each command is created once here and wraps one of the private methods below, which
        /// ignore the parameter passed when the command runs.
        /// </summary>
        public BudgetedAccounts()
        {
            AprobarCommand = new RelayCommand(Aprobar);
            RechazarCommand = new RelayCommand(Rechazar);
        }

        /// <summary>
        /// Only Aprobar and Rechazar write fixed texts here, but the public setter accepts any
        /// string, including null.
        /// </summary>
        public string Autorizada
        {
            get
            {
                return _Autorizada;
            }
            set
            {
                SetProperty(ref _Autorizada, value);
            }
        }
        public string Commentary
        {
            get
            {
                return _Commentary;
            }
            set
            {
                SetProperty(ref _Commentary, value);
            }
        }
        public string CuentaMaestra
        {
            get
            {
                return _CuentaMaestra;
            }
            set
            {
                SetProperty(ref _CuentaMaestra, value);
            }
        }

        private void Aprobar(object parameter)
        {
            // Approving twice raises PropertyChanged only the first time, since SetProperty sees
            // the same string on the second call.
            Autorizada = "Aprobada";
        }

        private void Rechazar(object parameter)
        {
            // Overwrites an earlier approval; moving from Aprobada to Rechazada raises one change
            // for Autorizada.
            Autorizada = "Rechazada";
        }
        public int IdDepartment
        {
            get
            {
                return _IdDepartment;
            }
            set
            {
                SetProperty(ref _IdDepartment, value);
            }
        }
        public int YearExercise
        {
            get
            {
                return _YearExercise;
            }
            set
            {
                SetProperty(ref _YearExercise, value);
            }
        }
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                SetProperty(ref _Description, value);
            }
        }
        public bool IsEnabledCBU
        {
            get
            {
                return _IsEnabledCB;
            }
            set
            {
                SetProperty(ref _IsEnabledCB, value);
            }
        }

        /// <summary>
        /// IdBudget, IdDepartment and IdDepartmentBudget are separate ids, and the setters do not
        /// check them against each other.
        /// </summary>
        public int IdBudget
        {
            get
            {
                return _IdBudget;
            }
            set
            {
                SetProperty(ref _IdBudget, value);
            }
        }
        public int IdDepartmentBudget
        {
            get
            {
                return _IdDepartmentBudget;
            }
            set
            {
                SetProperty(ref _IdDepartmentBudget, value);
            }
        }
      
        public string Cuenta
        {
            get
            {
                return _Cuenta;
            }
            set
            {
                SetProperty(ref _Cuenta, value);
            }
        }
        public string NameDepartmentBudget
        {
            get
            {
                return _NameDepartmentBudget;
            }
            set
            {
                SetProperty(ref _NameDepartmentBudget, value);
            }
        }
        /// <summary>
        /// Stored separately from the twelve monthly amounts below; nothing in this class sums the
        /// months or checks them against this figure.
        /// </summary>
        public decimal Presupuestado
        {
            get
            {
                return _Presupuestado;
            }
            set
            {
                SetProperty(ref _Presupuestado, value);
            }
        }
        /// <summary>
        /// Each month from Enero to Diciembre has its own decimal field with the same
        /// notify-on-change setter, and is 0 until set.
        /// </summary>
        public decimal Enero
        {
            get
            {
                return _Enero;
            }
            set
            {
                SetProperty(ref _Enero, value);
            }
        }
        public decimal Febrero
        {
            get
            {
                return _Febrero;
            }
            set
            {
                SetProperty(ref _Febrero, value);
            }
        }
        public decimal Marzo
        {
            get
            {
                return _Marzo;
            }
            set
            {
                SetProperty(ref _Marzo, value);
            }
        }
        public decimal Abril
        {
            get
            {
                return _Abril;
            }
            set
            {
                SetProperty(ref _Abril, value);
            }
        }
        public decimal Mayo
        {
            get
            {
                return _Mayo;
            }
            set
            {
                SetProperty(ref _Mayo, value);
            }
        }
        public decimal Junio
        {
            get
            {
                return _Junio;
            }
            set
            {
                SetProperty(ref _Junio, value);
            }
        }
        public decimal Julio
        {
            get
            {
                return _Julio;
            }
            set
            {
                SetProperty(ref _Julio, value);
            }
        }
        public decimal Agosto
        {
            get
            {
                return _Agosto;
            }
            set
            {
                SetProperty(ref _Agosto, value);
            }
        }
        public decimal Septiembre
        {
            get
            {
                return _Septiembre;
            }
            set
            {
                SetProperty(ref _Septiembre, value);
            }
        }
        public decimal Octubre
        {
            get
            {
                return _Octubre;
            }
            set
            {
                SetProperty(ref _Octubre, value);
            }
        }
        public decimal Noviembre
        {
            get
            {
                return _Noviembre;
            }
            set
            {
                SetProperty(ref _Noviembre, value);
            }
        }
        public decimal Diciembre
        {
            get
            {
                return _Diciembre;
            }
            set
            {
                SetProperty(ref _Diciembre, value);
            }
        }
        /// <summary>
        /// Raised from OnPropertyChanged with the name of the property that changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Returns true and notifies only when the stored value actually changes. CallerMemberName
        /// fills propertyName with the calling setter's property name, so each setter here passes
        /// only the field and value. A call from any other member would raise that member's name
        /// instead.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Uses the default comparer for T: strings compare by content and decimals by value.
            // Assigning 1.00m over 1.0m therefore counts as equal and raises nothing.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                // The field is assigned before the event fires, so handlers that read the property
                // see the new value.
                OnPropertyChanged(propertyName);
                return true;
            }
            return false;
        }

    }
}
