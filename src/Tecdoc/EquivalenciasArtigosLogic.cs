/*
 * Looks up equivalent articles for a list of brand/reference requests through
 * EquivalenciasArtigosDal and the ArtigosEquivalencias.sql query file. It then stamps each result
 * with the IdTecdoc of the request that produced it. When oficina is true, it also copies that
 * customer's price and discount from tbArtigos_Logic. DevolveReferenciaTecdoc hands a single
 * reference straight to the same DAL. Both constructors set only the connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.Tecdoc;
using Logic.Zensazo;

namespace Logic.Tecdoc
{
    public class EquivalenciasArtigosLogic
    {
        private string con = "";
        /// <summary>
        /// Resolved at construction through HttpContext.Current, so an instance can only be built
        /// while an HTTP request is being served; elsewhere Current is null and construction
        /// throws.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Tecdoc/");

        public EquivalenciasArtigosLogic()
        {
            // The connection string is the Valor of the "Global_ConnectionGestoc" configuration
            // record.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }
        public EquivalenciasArtigosLogic(string connection)
        {
            con = connection;
        }
        public List<Model.Tecdoc.EquivalenciasArtigosResponse> DevolveEquivalencias(List<Model.Tecdoc.EquivalenciasArtigosRequest> request, int idArmazem, bool oficina, int idCliente, bool todasEquivalencias)
        {
            EquivalenciasArtigosDal _equivalenciasArtigosDal = new EquivalenciasArtigosDal(con);
            var caminhoFicheiro = pastaFicheirosSql + "ArtigosEquivalencias.sql";
            var listaArtigos = _equivalenciasArtigosDal.DevolveEquivalencias(request, idArmazem, todasEquivalencias, caminhoFicheiro);

            tbArtigos_Logic _artigoLogic = new tbArtigos_Logic();
            var list = listaArtigos.Select(x => x.IdGestoc).ToList();
            List<Model.Zensazo.tbArtigos_Model> _lstArtigos = new List<Model.Zensazo.tbArtigos_Model>();
            // Prices are fetched only for oficina calls; otherwise the list stays empty and
            // Preco/Desconto keep whatever the DAL returned.
            if (oficina)
            {
                _lstArtigos = _artigoLogic.DevolveRegistos(list, true, false, idCliente, con);
            }

            foreach (var item in listaArtigos)
            {
                // Brand must match exactly and the reference case-insensitively; only the result's
                // reference is trimmed. For example, a request for "ab12" matches " AB12 ", but a
                // request for "ab12 " does not. Unmatched results are still returned, just without
                // IdTecDoc or prices.
                if (request.Where(x => x.IdMarca == item.IdMarcaTecdoc && x.Referencia.ToUpper() == item.ReferenciaTecDoc.Trim().ToUpper()).Any())
                {
                    item.IdTecDoc = request.Where(x => x.IdMarca == item.IdMarcaTecdoc && x.Referencia.ToUpper() == item.ReferenciaTecDoc.Trim().ToUpper()).FirstOrDefault().IdTecdoc;
                    if (oficina)
                    {
                        // Uses the first article whose inNumero equals the result's IdGestoc; with
                        // no such article, price and discount are left untouched.
                        if (_lstArtigos.Where(x => x.inNumero == item.IdGestoc).Any())
                        {
                            item.Preco = _lstArtigos.Where(x => x.inNumero == item.IdGestoc).First().nmPreco;
                            item.Desconto = _lstArtigos.Where(x => x.inNumero == item.IdGestoc).First().nmDesconto;
                        }
                    }
                }
            }
            return listaArtigos;
        }

        public string DevolveReferenciaTecdoc(string referenciaGestoc)
        {
            EquivalenciasArtigosDal _equivalenciasArtigosDal = new EquivalenciasArtigosDal(con);
            var _referenciaTecdoc = _equivalenciasArtigosDal.DevolveReferenciaTecdoc(referenciaGestoc);
            return _referenciaTecdoc;
        }
    }
}
