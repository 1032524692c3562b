// Stands in for the CONTPAQi accounting SDK's COM classes (SDKCONTPAQNGLib, a host program on
// Windows), as a running CONTPAQi answers them: the session is connected, firmaUsuario signs in,
// abreEmpresa opens the company, and TSdkPoliza.crea keeps a balanced entry with its movements in the
// open company (TSdkSesion.Polizas), numbered in order; the CFDI link, kept in the session when the entry or movement it names exists.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SDKCONTPAQNGLib
{
    public class TSdkSesion
    {
        private static readonly Dictionary<string, List<TSdkPoliza>> empresas = new Dictionary<string, List<TSdkPoliza>>();
        public int conexionActiva { get; set; } = 1;
        public int ingresoUsuario { get; set; }
        public string Empresa { get; private set; }

        public void firmaUsuario()
        {
            if (conexionActiva == 1) ingresoUsuario = 1;
        }

        public void abreEmpresa(string empresa)
        {
            if (conexionActiva == 1 && ingresoUsuario == 1) Empresa = empresa;
        }

        public void cierraEmpresa()
        {
            Empresa = null;
        }

        public void finalizaConexion()
        {
            cierraEmpresa();
            ingresoUsuario = 0;
            conexionActiva = 0;
        }

        /// <summary>The entries kept in the open company (none when no company is open).</summary>
        public List<TSdkPoliza> Polizas
        {
            get
            {
                if (Empresa == null) return new List<TSdkPoliza>();
                lock (empresas)
                {
                    if (!empresas.ContainsKey(Empresa)) empresas[Empresa] = new List<TSdkPoliza>();
                    return empresas[Empresa];
                }
            }
        }

        /// <summary>The CFDI links kept in this session: link type, linked document's GUID and UUIDs.</summary>
        public List<string> Asociaciones { get; } = new List<string>();

        internal string Verifica()
        {
            return Empresa == null ? "No hay empresa abierta." : "";
        }
    }

    public class TSdkMovimientoPoliza
    {
        private TSdkSesion sesion;
        public string Guid { get; set; }
        public int NumMovto { get; set; }
        public string CodigoCuenta { get; set; }
        public ETIPOIMPORTEMOVPOLIZA TipoMovto { get; set; }
        public decimal Importe { get; set; }
        public decimal ImporteME { get; set; }
        public int Diario { get; set; }
        public string SegmentoNegocio { get; set; }
        public string Referencia { get; set; }
        public string Concepto { get; set; }

        public void setSesion(TSdkSesion sesion)
        {
            this.sesion = sesion;
        }

        public void iniciarInfo()
        {
            Guid = CodigoCuenta = SegmentoNegocio = Referencia = Concepto = null;
            NumMovto = Diario = 0; TipoMovto = 0; Importe = ImporteME = 0;
        }
    }

    public class TSdkPoliza
    {
        private TSdkSesion sesion;
        private string mensajeError = "";
        public ETIPOPOLIZA Tipo { get; set; }
        public ECLASEPOLIZA Clase { get; set; }
        public int Impresa { get; set; }
        public DateTime Fecha { get; set; }
        public int Diario { get; set; }
        public ESISTORIGEN SistOrigen { get; set; }
        public int Ajuste { get; set; }
        public string Concepto { get; set; }
        public string Guid { get; set; }
        public int Numero { get; private set; }
        public List<TSdkMovimientoPoliza> Movimientos { get; private set; } = new List<TSdkMovimientoPoliza>();

        public void setSesion(TSdkSesion sesion)
        {
            this.sesion = sesion;
        }

        public void iniciarInfo()
        {
            Tipo = 0; Clase = 0; Impresa = 0; Fecha = default; Diario = 0; SistOrigen = 0; Ajuste = 0;
            Concepto = null; Guid = null; mensajeError = "";
            Movimientos.Clear();
        }

        public void agregaMovimiento(TSdkMovimientoPoliza movimiento)
        {
            var copia = new TSdkMovimientoPoliza();
            foreach (var p in typeof(TSdkMovimientoPoliza).GetProperties())
                p.SetValue(copia, p.GetValue(movimiento));
            Movimientos.Add(copia);
        }

        public int crea()
        {
            mensajeError = sesion == null ? "Sin sesión." : sesion.Verifica();
            var cargos = Movimientos.Where(m => m.TipoMovto == ETIPOIMPORTEMOVPOLIZA.MOVPOLIZA_CARGO).Sum(m => m.Importe);
            var abonos = Movimientos.Where(m => m.TipoMovto == ETIPOIMPORTEMOVPOLIZA.MOVPOLIZA_ABONO).Sum(m => m.Importe);
            if (mensajeError == "" && (Movimientos.Count == 0 || cargos != abonos))
                mensajeError = "La póliza no está cuadrada.";
            if (mensajeError != "") return 0;
            var polizas = sesion.Polizas;
            var copia = (TSdkPoliza)MemberwiseClone();
            copia.Movimientos = new List<TSdkMovimientoPoliza>(Movimientos);
            copia.Numero = polizas.Count + 1;
            polizas.Add(copia);
            return 1;
        }

        public string getMensajeError()
        {
            return mensajeError;
        }
    }

    public class TSdkAsocCFDI
    {
        private TSdkSesion sesion;
        private string mensajeError = "";
        public string GuidDocumento { get; set; }
        public ETIPOASOCCFDI TipoAsoc { get; set; }
        public List<string> UUIDs { get; } = new List<string>();

        public void setSesion(TSdkSesion sesion)
        {
            this.sesion = sesion;
        }

        public void iniciarInfo()
        {
            GuidDocumento = null; TipoAsoc = 0; mensajeError = "";
            UUIDs.Clear();
        }

        public void agregaUUID(string uuid)
        {
            UUIDs.Add(uuid);
        }

        public int crea()
        {
            mensajeError = sesion == null ? "Sin sesión." : sesion.Verifica();
            if (mensajeError == "" && !sesion.Polizas.Any(p => p.Guid == GuidDocumento || p.Movimientos.Any(m => m.Guid == GuidDocumento)))
                mensajeError = "No existe el documento a asociar.";
            if (mensajeError != "") return 0;
            sesion.Asociaciones.Add(TipoAsoc + ":" + GuidDocumento + ":" + string.Join(",", UUIDs));
            return 1;
        }

        public string getMensajeError()
        {
            return mensajeError;
        }
    }
}
