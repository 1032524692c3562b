/*
 * Stores members in tbMembros through BaseDados: a list ordered by name, lookup by id, insert,
 * full update and delete, all using the connection string given at construction. Writes return
 * BaseDados' flag and message, with the generated id on insert and the input id otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Membros;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros
{
    public class TbMembrosDal : ITbMembrosDal
    {
        private readonly string con;

        public TbMembrosDal(string con)
        {
            this.con = con;
        }

        public List<TbMembros> DevolveTodos()
        {
            return BaseDados.DevolveLista<TbMembros>(con, "SELECT * FROM tbMembros ORDER BY Nome");
        }

        public TbMembros DevolveRegistoPeloId(int id)
        {
            // Null when no member has the id.
            return BaseDados.DevolveLista<TbMembros>(con, "SELECT * FROM tbMembros WHERE Id = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        /// <summary>
        /// Id is left out of the insert; EscreveNovo returns the new one in saiId.
        /// </summary>
        public bool AdicionaRegisto(TbMembros modelo, out string saiMensagem, out int saiId)
        {
            return BaseDados.EscreveNovo(con, @"INSERT INTO tbMembros (CodigoSoftware, Nome, BackgroundColor, BackgroundColorSelected, ForegoundColor, ForegoundColorSelected, Logotipo, ConnectionString)
                VALUES (@CodigoSoftware, @Nome, @BackgroundColor, @BackgroundColorSelected, @ForegoundColor, @ForegoundColorSelected, @Logotipo, @ConnectionString)", BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(TbMembros modelo, out string saiMensagem, out int saiId)
        {
            saiId = modelo.Id;
            // Every column, the per-member ConnectionString included, is replaced from the model,
            // so a partly filled model overwrites the rest with its defaults.
            return BaseDados.Escreve(con, @"UPDATE tbMembros SET CodigoSoftware = @CodigoSoftware, Nome = @Nome, BackgroundColor = @BackgroundColor, BackgroundColorSelected = @BackgroundColorSelected,
                ForegoundColor = @ForegoundColor, ForegoundColorSelected = @ForegoundColorSelected, Logotipo = @Logotipo, ConnectionString = @ConnectionString WHERE Id = @Id", BaseDados.Parametros(modelo), out saiMensagem, "Registo não encontrado.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            // saiId carries the requested id whatever the delete finds.
            saiId = id;
            return BaseDados.Escreve(con, "DELETE FROM tbMembros WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo não encontrado.");
        }
    }
}
