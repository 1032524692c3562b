/*
 * Stores the signature data of a document in a temporary table with a single upsert, and turns any
 * exception into false plus its message.
 */
using System;

namespace Dal.Zensazo
{
    public class tbTemp_Assinaturas_Documentos_Dal
    {
        private readonly string con;

        public tbTemp_Assinaturas_Documentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Records the signature files of a document; a document signed again keeps the latest files.
        /// </summary>
        public bool CriaRegistoTemporario(int inDocumentoNumero, string teDocumentoTipo, string teAssinatura, string teAssinaturaResponsavel, bool loAutorizoTratamentoDados, out string saiMensagem)
        {
            try
            {
                // The MySQL ON DUPLICATE KEY UPDATE clause turns the insert into an update when it
                // collides with an existing primary or unique key, replacing both signatures and
                // the consent flag while the document columns stay as they were.
                BaseDados.Executa(con,
                    "INSERT INTO tbTemp_Assinaturas_Documentos (inDocumentoNumero, teDocumentoTipo, teAssinatura, teAssinaturaResponsavel, loAutorizoTratamentoDados) " +
                    "VALUES (@inDocumentoNumero, @teDocumentoTipo, @teAssinatura, @teAssinaturaResponsavel, @loAutorizoTratamentoDados) " +
                    "ON DUPLICATE KEY UPDATE teAssinatura = VALUES(teAssinatura), teAssinaturaResponsavel = VALUES(teAssinaturaResponsavel), " +
                    "loAutorizoTratamentoDados = VALUES(loAutorizoTratamentoDados)",
                    BaseDados.Parametros(("inDocumentoNumero", inDocumentoNumero), ("teDocumentoTipo", teDocumentoTipo), ("teAssinatura", teAssinatura),
                        ("teAssinaturaResponsavel", teAssinaturaResponsavel), ("loAutorizoTratamentoDados", loAutorizoTratamentoDados)));
                saiMensagem = "";
                return true;
            }
            catch (Exception e)
            {
                // Every exception, whether from the connection or from the statement, is caught
                // here, so callers see only false and the text in saiMensagem.
                saiMensagem = e.Message;
                return false;
            }
        }
    }
}
