/*
 * Reads and maintains service lines attached to a work-order document; each line names a document
 * type, a document number and a reference. The filtered read loads its SQL from a file, while
 * GetServicosOR and the writes use inline statements.
 */
using System.Collections.Generic;
using Model.RececaoAtiva;

namespace Dal.RececaoAtiva
{
    public class tbWeb_ServicoItemOR_Dal
    {
        private readonly string con;

        public tbWeb_ServicoItemOR_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// id 0, docNum 0 and empty texts filter nothing.
        /// </summary>
        public List<tbWeb_ServicoItemOR_Model> DevolveRegistos(int id, string docTipo, int docNum, string referencia, string ficheiroSql)
        {
            // Null texts are sent as empty strings, which the summary above treats as no filter.
            return BaseDados.DevolveLista<tbWeb_ServicoItemOR_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("id", id), ("docTipo", docTipo ?? ""), ("docNum", docNum), ("referencia", referencia ?? "")));
        }

        public List<tbWeb_ServicoItemOR_Model> GetServicosOR(string docTipo, int docNum)
        {
            // Returns all lines of one document in Id order, without using an SQL file.
            return BaseDados.DevolveLista<tbWeb_ServicoItemOR_Model>(con,
                "SELECT * FROM tbWeb_ServicoItemOR WHERE DocTipo = @docTipo AND DocNum = @docNum ORDER BY Id",
                BaseDados.Parametros(("docTipo", docTipo), ("docNum", docNum)));
        }

        /// <summary>
        /// The new id; 0 with the database's message when it fails.
        /// </summary>
        public int AdicionaRegisto(tbWeb_ServicoItemOR_Model modelo, ref string saiMensagem)
        {
            // saiMensagem is a ref parameter but is passed on as out, so its incoming value is
            // always overwritten.
            BaseDados.EscreveNovo(con, "INSERT INTO tbWeb_ServicoItemOR (DocTipo, DocNum, Referencia) VALUES (@DocTipo, @DocNum, @Referencia)",
                BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AtualizaRegisto(tbWeb_ServicoItemOR_Model modelo, out string saiMensagem)
        {
            // The row is found by Id. DocTipo and DocNum are written too, so a line can move to
            // another document.
            return BaseDados.Escreve(con, "UPDATE tbWeb_ServicoItemOR SET DocTipo = @DocTipo, DocNum = @DocNum, Referencia = @Referencia WHERE Id = @Id",
                BaseDados.Parametros(modelo), out saiMensagem, "Serviço não encontrado");
        }

        public bool ApagaRegisto(int Id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_ServicoItemOR WHERE Id = @Id", BaseDados.Parametros(("Id", Id)), out saiMensagem, "Serviço não encontrado");
        }
    }
}
