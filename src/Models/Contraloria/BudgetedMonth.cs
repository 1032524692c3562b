/*
 * Bindable amount for one month. Name, Period and IdBudget are plain properties, and only Amount
 * raises PropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Logic.Models.Contraloria
{
    public class BudgetedMonth: INotifyPropertyChanged
    {
        private decimal? amount = 0;

        public string Name { get; set; }
        public int Period { get; set; }
        public int IdBudget { get; set; }
        public decimal? Amount
        {
            get => amount;
            set
            {
                // Null is stored as 0, so the getter never yields null. The event fires on every
                // set, even when the value is unchanged.
                amount = value ?? 0;

                OnPropertyChanged(nameof(Amount));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
