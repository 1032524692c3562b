/*
 * Writes a bank name and bank reference onto one beneficiary row of the MySQL
 * Catalogo_Beneficiarios table through MySqlDbHelper. It reports the outcome in Success and
 * Message instead of throwing.
 */
using Logic.Helpers;
using Logic.Managers.Finance;
using Logic.Models.Finance;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel.Design;

namespace Logic.Managers.Gathering
{
    public class ACO_BeneficiarioManager
    {
        #region props
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }

        private static readonly string _HostingConnectionString = System.Configuration.ConfigurationManager.ConnectionStrings["AEWebConnection"].ToString();

        #endregion
        public ACO_BeneficiarioManager()
        {

        }

        /// <summary>
        /// Actualiza la infoBanc del beneficiario con el idBeneficiario de parametro
        /// </summary>
        /// <param name="banco"></param>
        /// <param name="referenciaBancaria"></param>
        /// <param name="idBeneficiario"></param>
        public void UpdateDataBank(string banco, string referenciaBancaria, int idBeneficiario)
        {
            try
            {
                // All three values are bound as parameters, not concatenated. An idBeneficiario
                // that matches no row changes nothing, and Success then depends on the bool
                // MySqlDbHelper.SqlExecuteNonQuery returns.
                string sql = @"UPDATE Catalogo_Beneficiarios SET Banco = @banco, ReferenciaBancaria = @referenciaBancaria WHERE Id_beneficiario = @idBeneficiario";
                MySqlParameter[] sqlParameters = new MySqlParameter[]
                {
                    new MySqlParameter("@banco", banco),
                    new MySqlParameter("@referenciaBancaria", referenciaBancaria),
                    new MySqlParameter("@idBeneficiario", idBeneficiario)
                };

                Success = Helpers.MySqlDbHelper.SqlExecuteNonQuery(sql, sqlParameters);
            }
            catch (Exception ex)
            {
                // Message is written only on failure, so after a successful call it can still hold
                // the text of an earlier error.
                Message = ex.Message;
                Success = false;
            }
        }
    }
}
