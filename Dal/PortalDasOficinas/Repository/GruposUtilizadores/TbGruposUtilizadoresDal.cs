/*
 * Keeps the user-group table, tbGruposUtilizadores, through BaseDados: a listing ordered by
 * designation, lookup by id, insert, update, delete and a designation clash check. Each write
 * returns BaseDados' success flag and message, plus an id in saiId that is either generated on
 * insert or echoed from the input. The connection string is fixed at construction and shared by
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores
{
    public class TbGruposUtilizadoresDal : ITbGruposUtilizadoresDal
    {
        private readonly string con;

        public TbGruposUtilizadoresDal(string con)
        {
            this.con = con;
        }

        public List<TbGruposUtilizadores> DevolveTodos()
        {
            return BaseDados.DevolveLista<TbGruposUtilizadores>(con, "SELECT * FROM tbGruposUtilizadores ORDER BY Designacao");
        }

        public TbGruposUtilizadores DevolveRegistoPeloId(int id)
        {
            // FirstOrDefault gives null when no group has the id.
            return BaseDados.DevolveLista<TbGruposUtilizadores>(con, "SELECT * FROM tbGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id))).FirstOrDefault();
        }

        /// <summary>
        /// Id is left out of the insert; EscreveNovo reports the generated one through saiId.
        /// </summary>
        public bool AdicionaRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            return BaseDados.EscreveNovo(con, @"INSERT INTO tbGruposUtilizadores (CodigoSoftware, Designacao, EntidadeCliente, Ativo, Defeito, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao)
                VALUES (@CodigoSoftware, @Designacao, @EntidadeCliente, @Ativo, @Defeito, @UtilizadorCriacao, @UtilizadorAlteracao, @DataCriacao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(TbGruposUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            // saiId is simply the model's Id; nothing is read back from the database.
            saiId = modelo.Id;
            // UtilizadorCriacao and DataCriacao are not in the SET list, so an update keeps the
            // creation audit values; every other field is overwritten from the model.
            return BaseDados.Escreve(con, @"UPDATE tbGruposUtilizadores SET CodigoSoftware = @CodigoSoftware, Designacao = @Designacao, EntidadeCliente = @EntidadeCliente,
                Ativo = @Ativo, Defeito = @Defeito, UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = @DataAlteracao WHERE Id = @Id", BaseDados.Parametros(modelo), out saiMensagem, "Registo não encontrado.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            // saiId carries the requested id whatever the delete finds.
            saiId = id;
            return BaseDados.Escreve(con, "DELETE FROM tbGruposUtilizadores WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo não encontrado.");
        }

        /// <summary>
        /// Another group (other id) already holds the designation.
        /// </summary>
        public bool VerificaSeExiste(int id, string designacao)
        {
            // Convert.ToInt64 accepts whichever integer type the driver returns for COUNT(*). For
            // example, id 3 with designation Oficina counts only rows other than 3 that have that
            // name, so saving group 3 under its own name passes. For an unsaved group, pass an id
            // that no row uses.
            return Convert.ToInt64(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbGruposUtilizadores WHERE Designacao = @designacao AND Id <> @id", BaseDados.Parametros(("id", id), ("designacao", designacao)))) > 0;
        }
    }
}
