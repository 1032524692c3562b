/*
 * Posts one balanced journal entry (póliza) per debt into the CONTPAQi company "ctTest" through
 * the SDK session. It links each entry and both of its movements to the debt's CFDI UUID, then
 * passes the flagged debts to FIN_DebtManager.Provision. InsertPoliza calls IniciarConexion first,
 * which only opens the company when the session already reports an active connection. The first
 * entry the SDK refuses throws, which ends the loop. The catch still provisions the debts flagged
 * before the failure. CloseConnection ends the company and the session and is left to the caller.
 */
using SDKCONTPAQNGLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Logic.Models;

namespace Logic.Managers.CONTPAQ
{
    public class Contpaqi_ContabilidadManager
    {
        public bool ConexionActiva { get; private set; }
        public bool Success { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// One session per manager instance. Every póliza, movement and CFDI object is bound to it
        /// through setSesion.
        /// </summary>
        public TSdkSesion sdkSesion = new TSdkSesion();

        public Contpaqi_ContabilidadManager()
        {
        }

        /// <summary>
        /// Never starts a connection itself: ConexionActiva only turns true when conexionActiva is
        /// already 1. ingresoUsuario is read again after firmaUsuario, so a sign-in that succeeds
        /// in this same call still lets the company open.
        /// </summary>
        private void IniciarConexion()
        {
            if (sdkSesion.conexionActiva == 1)
            {
                ConexionActiva = true;
            }

            if (ConexionActiva && sdkSesion.ingresoUsuario == 0)
            {
                sdkSesion.firmaUsuario();
            }
            if (ConexionActiva && sdkSesion.ingresoUsuario == 1)
            {
                sdkSesion.abreEmpresa("ctTest");
            }
        }

        private void FrmPolizaTransporte_FormClosing()
        {
            sdkSesion.cierraEmpresa();
            sdkSesion.finalizaConexion();
        }

        /// <summary>
        /// When ConexionActiva stays false, nothing is posted, Provision is not called, and Success
        /// and Message keep their earlier values.
        /// </summary>
        public void InsertPoliza(List<Debt> debts, int idUsuario,int periodPaymenId)
        {

            FIN_DebtManager debtManager = new FIN_DebtManager();

            try
            {

                IniciarConexion();

                if (ConexionActiva)
                {
                    

                    Success = debtManager.Success;
                    Message = debtManager.Message;

                    // Not reset per debt, so movement numbers keep rising across entries. The
                    // first debt gets 1 and 2, the second 3 and 4.
                    int iMovimiento = 1;

                    foreach (var debt in debts)
                    {
                        //Creamos las instasncias necesarias

                        TSdkPoliza tPoliza = new TSdkPoliza();

                        TSdkMovimientoPoliza tMovimiento = new TSdkMovimientoPoliza();

                        TSdkAsocCFDI tCfdi = new TSdkAsocCFDI();

                        //Generamos los Guids necesarios

                        var GuidPoliza = Guid.NewGuid().ToString();

                        var MovGuid1 = Guid.NewGuid().ToString();

                        var MovGuid2 = Guid.NewGuid().ToString();

                        var TipoCambio = 17.5;

                        //Declaración de variables
                        decimal amount = debt.TotalMXN > 0 ? (decimal)debt.TotalMXN : (decimal)(debt.TotalUSD * TipoCambio);


                        //Se asignan la Sesión a las clases
                        tPoliza.setSesion(sdkSesion);
                        tMovimiento.setSesion(sdkSesion);
                        tCfdi.setSesion(sdkSesion);



                        tPoliza.iniciarInfo();
                        //parámetros de la póliza
                        tPoliza.Tipo = ETIPOPOLIZA.TIPO_DIARIO;
                        tPoliza.Clase = ECLASEPOLIZA.CLASE_AFECTAR;
                        tPoliza.Impresa = 0;
                        tPoliza.Fecha = debt.DateFactura;
                        tPoliza.Diario = 0;
                        tPoliza.SistOrigen = ESISTORIGEN.ORIG_CONTPAQNG;
                        tPoliza.Ajuste = 0;
                        tPoliza.Concepto = debt.ConceptCustom;
                        tPoliza.Guid = GuidPoliza;

                        //Info de los movimientos

                        tMovimiento.iniciarInfo();
                        tMovimiento.Guid = MovGuid1;
                        tMovimiento.NumMovto = iMovimiento;
                        tMovimiento.CodigoCuenta = "55000207100001";
                        tMovimiento.TipoMovto = ETIPOIMPORTEMOVPOLIZA.MOVPOLIZA_CARGO;
                        tMovimiento.Importe = amount;
                        tMovimiento.ImporteME = 0;
                        tMovimiento.Diario = 0;
                        tMovimiento.SegmentoNegocio = "23";
                        tMovimiento.Referencia = "F-"+debt.ConceptCustom;
                        // For example, an amount of 1750 gives "TC 1750.0000 Flete de Mercurio".
                        // The decimal separator follows the current culture.
                        tMovimiento.Concepto = "TC " + amount.ToString("##0.0000") + " Flete de Mercurio";
                        tPoliza.agregaMovimiento(tMovimiento);
                        iMovimiento += 1;

                        //Info de los movimientos

                        tMovimiento.iniciarInfo();
                        tMovimiento.Guid = MovGuid2;
                        tMovimiento.NumMovto = iMovimiento;
                        tMovimiento.CodigoCuenta = "21000100900001";
                        tMovimiento.TipoMovto = ETIPOIMPORTEMOVPOLIZA.MOVPOLIZA_ABONO;
                        tMovimiento.Importe = amount;
                        tMovimiento.ImporteME = amount;
                        tMovimiento.Diario = 0;
                        tMovimiento.SegmentoNegocio = "23";
                        tMovimiento.Referencia = "F-" + debt.ConceptCustom;
                        tMovimiento.Concepto = "TC " + amount.ToString("##0.0000") + " Flete de Mercurio";
                        tMovimiento.Guid = MovGuid2;
                        tPoliza.agregaMovimiento(tMovimiento);
                        iMovimiento += 1;

                        // A result of 0 means the SDK refused the entry. Throwing its message
                        // stops the loop and skips this debt's CFDI links and flag.
                        int res = tPoliza.crea();
                        String mensaje = tPoliza.getMensajeError();
                        if (res == 0)
                        {
                            throw new Exception(mensaje);
                        }

                        //Asociar o guardar archivo CFDI
                        tCfdi.iniciarInfo();
                        tCfdi.GuidDocumento = GuidPoliza;
                        tCfdi.TipoAsoc = ETIPOASOCCFDI.TIPOASOC_POLIZA;
                        tCfdi.agregaUUID(debt.UUID);
                        tCfdi.crea();

                        tCfdi.GuidDocumento = MovGuid1;
                        tCfdi.TipoAsoc = ETIPOASOCCFDI.TIPOASOC_MOVTOPOLIZA;
                        tCfdi.agregaUUID(debt.UUID);
                        tCfdi.crea();

                        tCfdi.GuidDocumento = MovGuid2;
                        tCfdi.TipoAsoc = ETIPOASOCCFDI.TIPOASOC_MOVTOPOLIZA;
                        tCfdi.agregaUUID(debt.UUID);
                        tCfdi.crea();

                        String mensajeCFDI = tCfdi.getMensajeError();
                        // Only debts that reach this point are passed to Provision, either below
                        // or from the catch.
                        debt.IsProvision = true;
                    }

                    // Success is set just before the test, so Provision always runs once the loop
                    // completes.
                    this.Success = true;

                    if (this.Success)
                    {
                        // Provision's Success and Message become this method's final result.
                        debtManager.Provision(debts.Where(d => d.IsProvision),idUsuario,periodPaymenId);
                                                
                        Success = debtManager.Success;
                        Message = debtManager.Message;
                    }




                }

                
            }
            catch (Exception ex)
            {
                // Entries already created in CONTPAQi before the exception are still provisioned.
                // The exception text then replaces whatever Provision reported.
                debtManager.Provision(debts.Where(d => d.IsProvision), idUsuario, periodPaymenId);
                this.Success = false;
                this.Message = ex.Message;
            }
        }

        /// <summary>
        /// Closes the company and ends the session opened through IniciarConexion.
        /// </summary>
        public void CloseConnection()
        {
            sdkSesion.cierraEmpresa();
            sdkSesion.finalizaConexion();
        }
    }
}
