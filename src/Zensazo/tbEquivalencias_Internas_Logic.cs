/*
 * Returns an article's internal equivalences and, on request, fills each row with details of its
 * component article fetched through tbArtigos_Logic. The two public methods share the same fill
 * loop and differ only in which DAL query supplies the rows. The connection string is kept in con,
 * so the article lookup runs against the same database as the equivalence query. The rows are
 * changed in place and the same list is returned.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using tb_free_tbEquivalencias_InternasDal = Dal.Zensazo.tbEquivalencias_Internas_Dal;
namespace Logic.Zensazo
{
    public class tbEquivalencias_Internas_Logic
    {
        tb_free_tbEquivalencias_InternasDal tbEquivalenciasInternasDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        /// <summary>
        /// Kept so that the detail lookups can build tbArtigos_Logic on the same connection.
        /// </summary>
        string con = "";
        public tbEquivalencias_Internas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbEquivalenciasInternasDal = new tb_free_tbEquivalencias_InternasDal(con);
        }

        public tbEquivalencias_Internas_Logic(string con)
        {
            this.con = con;
            tbEquivalenciasInternasDal = new tb_free_tbEquivalencias_InternasDal(con);
        }

        /// <summary>
        /// When devolveDetalhesEquivalencia is false, the DAL rows come back untouched. When it is
        /// true, one article query runs for each row.
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistos(int idArtigo, bool devolveDetalhesEquivalencia)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbEquivalencias_Internas.sql";
            var reg = tbEquivalenciasInternasDal.DevolveRegistos(idArtigo, pesquisa);

            if (devolveDetalhesEquivalencia)
            {
                // Created once per call and reused for every row.
                var l = new tbArtigos_Logic(con);


                foreach (tbEquivalencias_Internas_Model equi in reg)
                {
                    int totalRegistos;
                    // Every filter except the component id is null or empty. Only the first
                    // article returned is used, and totalRegistos is never read.
                    var detArt = (l.DevolveRegistos(equi.inComponente, string.Empty,
                        (bool?)null, (bool?)null, (bool?)null, (bool?)null, (bool?)null,
                        (int?)null, (int?)null, (int?)null,
                        (string)null, (string)null, (string)null,
                        (int?)null, (bool?)null, (int?)null, (bool?)null, (int?)null,
                        (string)null, (bool?)null, (bool?)null, (int?)null,
                        string.Empty, true, (bool?)null,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        (bool?)null, out totalRegistos)).FirstOrDefault();
                    // Rows whose component finds no article keep their detail fields as the DAL
                    // left them.
                    if (detArt == null)
                        continue;

                    equi.nmMarca = detArt.teMarca_Descricao;
                    equi.nmDesignacao = detArt.teDesignacao;
                    equi.nmPrecoCusto = detArt.moPreco_Custo;
                    // The price slots are offset: the first slot gets moPreco_Venda, the second
                    // gets moPreco_Revenda, and the third to fifth slots get moPreco_Primeiro to
                    // moPreco_Terceiro.
                    equi.nmPrecoPrimeiro = detArt.moPreco_Venda;
                    equi.nmPrecoSegundo = detArt.moPreco_Revenda;
                    equi.nmPrecoTerceiro = detArt.moPreco_Primeiro;
                    equi.nmPrecoQuarto = detArt.moPreco_Segundo;
                    equi.nmPrecoQuinto = detArt.moPreco_Terceiro;
                    equi.nmStock = (decimal)detArt.nuStock_Real;
                    equi.nmReferencia = detArt.teReferencia;
                    equi.nmCodigo = detArt.teCodigo;
                }
            }
            // This is the list the DAL returned, with its rows changed in place.
            return reg;
        }

        /// <summary>
        /// Works the same as DevolveRegistos except that the rows come from the DAL's
        /// DevolveRegistosV2. The fill loop below is a copy, so any change to one loop has to be
        /// repeated in the other.
        /// </summary>
        public List<tbEquivalencias_Internas_Model> DevolveRegistosV2(int idArtigo, bool devolveDetalhesEquivalencia)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbEquivalencias_Internas.sql";
            var reg = tbEquivalenciasInternasDal.DevolveRegistosV2(idArtigo, pesquisa);

            if (devolveDetalhesEquivalencia)
            {
                var l = new tbArtigos_Logic(con);


                foreach (tbEquivalencias_Internas_Model equi in reg)
                {
                    int totalRegistos;
                    var detArt = (l.DevolveRegistos(equi.inComponente, string.Empty,
                        (bool?)null, (bool?)null, (bool?)null, (bool?)null, (bool?)null,
                        (int?)null, (int?)null, (int?)null,
                        (string)null, (string)null, (string)null,
                        (int?)null, (bool?)null, (int?)null, (bool?)null, (int?)null,
                        (string)null, (bool?)null, (bool?)null, (int?)null,
                        string.Empty, true, (bool?)null,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty,
                        (bool?)null, out totalRegistos)).FirstOrDefault();
                    if (detArt == null)
                        continue;

                    equi.nmMarca = detArt.teMarca_Descricao;
                    equi.nmDesignacao = detArt.teDesignacao;
                    equi.nmPrecoCusto = detArt.moPreco_Custo;
                    // Uses the same offset price mapping as DevolveRegistos.
                    equi.nmPrecoPrimeiro = detArt.moPreco_Venda;
                    equi.nmPrecoSegundo = detArt.moPreco_Revenda;
                    equi.nmPrecoTerceiro = detArt.moPreco_Primeiro;
                    equi.nmPrecoQuarto = detArt.moPreco_Segundo;
                    equi.nmPrecoQuinto = detArt.moPreco_Terceiro;
                    equi.nmStock = (decimal)detArt.nuStock_Real;
                    equi.nmReferencia = detArt.teReferencia;
                    equi.nmCodigo = detArt.teCodigo;
                }
            }
            return reg;
        }
    }
}
