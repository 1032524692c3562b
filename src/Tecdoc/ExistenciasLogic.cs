/*
 * Builds per-article stock and price rows for a customer from tbArtigos_Logic records, requested
 * with both flags true. Quantity and location come from the caller's favourite warehouse. The SQL
 * folder path is resolved at construction from the current HTTP request but is not used by
 * DevolveExistencias.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.Tecdoc;
using Logic.Zensazo;

namespace Logic.Tecdoc
{
    public class ExistenciasLogic
    {
        private string con = "";
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Tecdoc/");

        public ExistenciasLogic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }
        public ExistenciasLogic(string connection)
        {
            con = connection;
        }

        public List<Model.Tecdoc.ExistenciasResponseModel> DevolveExistencias(List<int> idGestoc, int idCliente, int idArmazemFavorito)
        {
            tbArtigos_Logic _artigoLogic = new tbArtigos_Logic();
            // One response row is produced per article returned here, in that order, so ids with
            // no record produce no row.
            List<Model.Zensazo.tbArtigos_Model> _lstArtigos = _artigoLogic.DevolveRegistos(idGestoc, true, true, idCliente, con);
            List<Model.Tecdoc.ExistenciasResponseModel> listaExistencias = new List<Model.Tecdoc.ExistenciasResponseModel>();
            foreach (var item in _lstArtigos)
            {
                // Takes the first stock line for the favourite warehouse; if there is none,
                // Localizacao becomes "" and QuantidadePrimeiroArmazem 0.
                var row = item.nmListaStocks.FirstOrDefault(x => x.byArmazem == idArmazemFavorito);
                // QuantidadeStock is the article's total real stock cast to decimal, separate from
                // the favourite-warehouse quantity, and TemArtigosComplementares is always false
                // here.
                var _item = new Model.Tecdoc.ExistenciasResponseModel()
                {
                    IdGestoc = item.inNumero,
                    Desconto = item.nmDesconto,
                    Preco = item.nmPreco,
                    PrecoLiquido = item.nmPrecoDescontado,
                    Localizacao = row != null ? row.teLocalizacao : "",
                    QuantidadePrimeiroArmazem = row != null ? row.nuStock : 0,
                    QuantidadeStock = (decimal)item.nuStock_Real,
                    TemArtigosComplementares = false,
                    PrecoILiquido = item.nmPrecoIliquido
                };
                listaExistencias.Add(_item);
            }
            return listaExistencias;
        }

    }
}
