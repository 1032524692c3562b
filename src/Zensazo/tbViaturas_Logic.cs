/*
 * Record operations keyed mostly by matricula, all delegated to one tbViaturas_Dal: paged
 * searches, existence checks, autocomplete lists, owner data, and create, update, inactivate and
 * delete. Only the record searches pass a SQL file path, built from _pastaFicheirosSql plus
 * "tbViaturas.sql"; the other calls hand the DAL nothing but their own arguments. Both readonly
 * fields are set once in a constructor and never change afterwards.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Logic
    {
        private readonly string _pastaFicheirosSql;
        private readonly tbViaturas_Dal _tbViaturasDal;

        public tbViaturas_Logic()
        {
            // Takes the connection from the "Global_ConnectionZensazo" configuration record and
            // the SQL folder from the current HTTP request, so this constructor only works inside
            // a request.
            _tbViaturasDal = new tbViaturas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
            _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        }

        /// <summary>
        /// Needs no HTTP context, because the caller supplies both the connection string and the
        /// SQL folder. The folder must end with a separator, since "tbViaturas.sql" is appended to
        /// it directly.
        /// </summary>
        public tbViaturas_Logic(string connectionStrings, string pastaFicheiro)
        {
            _tbViaturasDal = new tbViaturas_Dal(connectionStrings);
            _pastaFicheirosSql = pastaFicheiro;
        }

        /// <summary>
        /// A shorter search by matricula alone: marca, modelo and the generic text are passed empty
        /// and mostraInativos as true. totalRegistos comes back from the DAL together with the
        /// page.
        /// </summary>
        public List<tbViaturas_Model> DevolveRegistos(string matricula, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            var caminhoFicheiro = _pastaFicheirosSql + "tbViaturas.sql";
            return _tbViaturasDal.DevolveRegistos(matricula, string.Empty, string.Empty, string.Empty, pagina, numeroRegistos, true, caminhoFicheiro, out totalRegistos);
        }

        public bool VerificaExisteRegisto(string matricula)
        {
            return _tbViaturasDal.VerificaExisteRegisto(matricula);
        }

        public MatriculaMarcaModeloModel DevolveViaturaMatricula(string matricula)
        {
            return _tbViaturasDal.DevolveViaturaMatricula(matricula);
        }
        public List<tbViaturas_Model> DevolveRegistosByProprietario(int inProprietario)
        {
            var caminhoFicheiro = _pastaFicheirosSql + "tbViaturas.sql";
            return _tbViaturasDal.DevolveRegistosByProprietario(inProprietario, caminhoFicheiro);
        }

        /// <summary>
        /// The full search; every filter, both paging values and mostraInativos go to the DAL
        /// unchanged, nulls included.
        /// </summary>
        public List<tbViaturas_Model> DevolveRegistos(string matricula, string teMarca, string teModelo,string pesquisaGenerica, int? pagina, int? numeroRegistos, bool? mostraInativos, out int totalRegistos)
        {
            var caminhoFicheiro = _pastaFicheirosSql + "tbViaturas.sql";
            return _tbViaturasDal.DevolveRegistos(matricula, teMarca, teModelo,pesquisaGenerica, pagina, numeroRegistos, mostraInativos, caminhoFicheiro, out totalRegistos);
        }

        public List<string> DevolveViaturasAutocomplete(string matricula)
        {
            // Calls a different DAL method from Viaturas_AutoCompleteMatricula below, although
            // both take a matricula and return strings.
            return _tbViaturasDal.DevolveViaturasAutocomplete(matricula);
        }

        public DadosProprietarioViaturaModel DevolveDadosProprietarioByMatricula(string matricula)
        {
            return _tbViaturasDal.DevolveDadosProprietarioByMatricula(matricula);
        }

        public bool NovaViatura(tbViaturas_Model viatura, out string saiMensagem)
        {
            return _tbViaturasDal.NovaViatura(viatura, out saiMensagem);
        }

        public bool UpdateViatura(tbViaturas_Model viatura, out string saiMensagem)
        {
            return _tbViaturasDal.UpdateViatura(viatura, out saiMensagem);
        }

        /// <summary>
        /// Separate from UpdateViatura: both pass the same model type, but to different DAL
        /// methods.
        /// </summary>
        public bool UpdateViatura_Zensazo(tbViaturas_Model viatura, out string saiMensagem)
        {
            return _tbViaturasDal.UpdateViatura_Zensazo(viatura, out saiMensagem);
        }

        public List<string> Viaturas_AutoCompleteMatricula(string matricula)
        {
            return _tbViaturasDal.Viaturas_AutoCompleteMatricula(matricula);
        }

        public bool ExisteViatura(string matricula, out string saiMensagem)
        {
            return _tbViaturasDal.ExisteViatura(matricula, out saiMensagem);
        }
        /// <summary>
        /// Inactivating and deleting are separate DAL calls, both keyed by matricula, and
        /// saiMensagem carries the DAL's message.
        /// </summary>
        public bool Inativa_Viatura(string matricula, out string saiMensagem)
        {
            return _tbViaturasDal.Inativa_Viatura(matricula, out saiMensagem);
        }
        public bool ApagaViatura(string matricula, out string saiMensagem)
        {
            return _tbViaturasDal.ApagaViatura(matricula, out saiMensagem);
        }
        public List<MatriculaMarcaModeloModel> DevolveViaturasSimplificado(string matricula, int? pagina, int? nRegistos, out int totalRegistos)
        {
            // Returns the lighter MatriculaMarcaModeloModel rows along with the total count, and
            // does not use the SQL folder.
            return _tbViaturasDal.DevolveViaturasSimplificado(matricula, pagina, nRegistos, out totalRegistos);
        }
    }
}
