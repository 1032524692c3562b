/*
 * Holds one row of weights, deductions and payment amounts, with change notification only for the
 * bonus and payment totals. Setting Bonificacion first copies the old bonus into
 * Bonificacion_Anterior, so a listener sees that property change before the bonus itself.
 * TotalPagar notifies on its own, and every other property is a plain auto-property that raises
 * nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Logic.Models.Acopio
{
    public class Costo_General_Mensual : INotifyPropertyChanged
    {
        public DateTime Fecha { get; set; }

        public int Id_CostoGeneral { get; set; }
        public int Id_Palletizado { get; set; }
        public string Productor { get; set; }

        public string Huerto { get; set; }
        public string Acopio { get; set; }
        public double Precio { get; set; }

        public string Corte { get; set; }
        public string Pesada1 { get; set; }
        public string Pesada2 { get; set; }
        public string Pesada3 { get; set; }
        public double? TotalDescuentos { get; set; }

        public string PesadasTotal { get; set; }
      
        public double KgDese { get; set; }
        public double KgDesh { get; set; }
        public double KgGolp { get; set; }
        public double KgMarc { get; set; }
        public double KgMues { get; set; }
        public double TotalPagarImporteMX { get; set; }
        public double KilosAjustados { get; set; }
        public int DiscountTrash { get; set; }
        /// <summary>
        /// Recomputed on every read from two plain properties, so no PropertyChanged is raised when
        /// either input changes; for example 1500.5 - 200 gives 1300.5.
        /// </summary>
        public double TotalPagarConBasura => TotalPagarImporteMX - (DiscountTrash);
        public double ImDeshi { get; set; }
        public Nullable<int> CtrlLotesDebt_Id { get; set; }
        public bool IsSelected { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private double _bonificacion;
        private double _totalPagar;
        /// <summary>
        /// Public field behind Bonificacion_Anterior; writing it directly skips the notification
        /// that the property raises.
        /// </summary>
        public double _bonificacionAnterior;

        public double Bonificacion
        {
            get => _bonificacion;
            set
            {
                if (Bonificacion != value)
                {
                    // Order matters: the old value is saved before it is overwritten. Going from
                    // 10 to 15 leaves Bonificacion_Anterior at 10 and Bonificacion at 15, and
                    // setting 15 again changes nothing.
                    Bonificacion_Anterior = _bonificacion;
                    _bonificacion = value;
                   
                    OnPropertyChanged(nameof(Bonificacion));
                }
            }
        }

        public double TotalPagar
        {
            get => _totalPagar;
            set
            {
                if (_totalPagar != value)
                {
                    _totalPagar = value;
                    OnPropertyChanged(nameof(TotalPagar));
                }
            }
        }

        public double Bonificacion_Anterior
        {
            get => _bonificacionAnterior;
            set
            {
                if (_bonificacionAnterior != value)
                {
                    _bonificacionAnterior = value;
                    OnPropertyChanged(nameof(Bonificacion_Anterior));
                }
            }
        }

        public decimal TotalKilos { get; set; }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
