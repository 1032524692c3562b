/*
 * Serves product (tbArtigos) reads and writes for the Zensazo database, handing storage to
 * tbArtigos_Dal and adding pricing and stock details on top. Most listing methods follow the same
 * path: fetch rows from the data layer, then, when calculaDescontos is true, look up the client
 * once and run each row through a tbDescontos_Logic pricing method. Then, when stockArmazens is
 * true and the company has more than one warehouse, they attach each row's per-warehouse stock.
 * Queries that read SQL files get a path built from the pastaFicheirosSql folder, and the con
 * string is given to the helper objects each method creates. Single-record and write methods pass
 * straight through to the data layer.
 */
using System.Linq;
using System.Collections.Generic;

using Model.Zensazo;
using Dal.Zensazo;
using Model.GestocSistema;
using Logic.GestocSistema;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    /// <summary>
    /// Each method creates its helper logic objects on every call rather than keeping them, so
    /// every call to a listing method makes its own client, warehouse and stock lookups.
    /// </summary>
    public class tbArtigos_Logic
    {
        /// <summary>
        /// Created once in the constructor with the same string as con; every method except the
        /// id-list overload that takes its own con argument queries through it.
        /// </summary>
        private tbArtigos_Dal tbArtigoDal;
        /// <summary>
        /// Folder holding the SQL files the data layer reads. Inside a web request it is resolved
        /// with Server.MapPath from the application root; otherwise it is built from the AppDomain
        /// base directory. Both branches end in Querys/Zensazo/, so file names are appended
        /// directly. Field initializers run before either constructor body, once per instance.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        /// <summary>
        /// Connection string handed to the discount, client and stock helpers, so their lookups hit
        /// the same database as the product query.
        /// </summary>
        private string con = "";

        public tbArtigos_Logic()
        {
            // The parameterless constructor reads the connection string from the
            // "Global_ConnectionZensazo" configuration record, so it depends on that record
            // existing; the other constructor takes the string directly.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbArtigoDal = new tbArtigos_Dal(con);
        }

        public tbArtigos_Logic(string con)
        {
            this.con = con;
            tbArtigoDal = new tbArtigos_Dal(con);
        }

        /// <summary>
        /// Returns one page of products matching the filters, with totalPaginas set by the data
        /// layer. Price fields are overwritten only when calculaDescontos is true, and stock fields
        /// only when stockArmazens is true and there are at least two warehouses; otherwise rows
        /// keep what the data layer loaded. Parameter order differs from DevolveRegistosV2: here
        /// generico comes before pagina, and suspenso before numeroRegistos.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno,
            bool? calculaDescontos, bool? stockArmazens, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? idCliente, bool? generico, int? pagina,
            bool? suspenso, int? numeroRegistos, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica,
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string teCodigoBarras, bool? loCozinha,
            out int totalPaginas)
        {
            // The data layer receives the full path of the SQL file, built from the folder field.
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveRegistos(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia,
                idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro, pagina, numeroRegistos, generico, suspenso, campoOrdenacao, destaque, referenciaContida,
                tipoStock, designacao, ordenacaoAscedente, referenciaUnica, referencia2, teMarca, catalogoReferencia1, catalogoReferencia2, catalogoReferencia3,
                catalogoReferencia4, catalogoReferencia5, caminhoFicheiroSql, teCodigoBarras, loCozinha, out totalPaginas);
            // A null calculaDescontos counts as false, so the pricing step is skipped.
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                // A null idCliente becomes 0 here, and the client query still runs in that case.
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // Both checks are needed. With no client row, or an id of 0 or below, teCategoria
                // stays empty and byPreco stays 0, and every row is still priced with those
                // defaults rather than skipped. A null idCliente makes the lifted comparison
                // false.
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    // Each row gets its own ValidaDesconto call. The return value is the
                    // discounted price, while the out values carry the discount and the list
                    // price. For example, a row returned as list price 10 and discounted price 8
                    // ends with nmPreco 10 and nmPrecoDescontado 8.
                    var preco = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                // The warehouse list comes through tbArmazens_Logic's parameterless constructor,
                // not through this instance's con.
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // With one warehouse or none, the stock step is skipped and nmNumeroArmazens and
                // nmListaStocks keep their loaded values. Count() is evaluated again for every row
                // below.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        // One stock query per row, keyed by the row's inNumero, so a page of 20
                        // rows makes 20 calls.
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }


        /// <summary>
        /// Same pipeline as DevolveRegistos, but through the data layer's DevolveRegistosV2. It
        /// also forwards ordenacaoIgualReferencia, which is declared after the out parameter and so
        /// is the last argument. Here pagina and numeroRegistos come before generico and suspenso,
        /// unlike DevolveRegistos, so positional callers must not mix the two signatures.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistosV2(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno,
            bool? calculaDescontos, bool? stockArmazens, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? idCliente, int? pagina, int? numeroRegistos,
            bool? generico, bool? suspenso, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica,
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string teCodigoBarras, bool? loCozinha,
            out int totalPaginas, bool? ordenacaoIgualReferencia)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveRegistosV2(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia,
                idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro, pagina, numeroRegistos, generico, suspenso, campoOrdenacao, destaque, referenciaContida,
                tipoStock, designacao, ordenacaoAscedente, referenciaUnica, referencia2, teMarca, catalogoReferencia1, catalogoReferencia2, catalogoReferencia3,
                catalogoReferencia4, catalogoReferencia5, caminhoFicheiroSql, teCodigoBarras, loCozinha, out totalPaginas, ordenacaoIgualReferencia);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // Same defaulting as DevolveRegistos: empty category and byPreco 0 when no client
                // row comes back or the id is not positive.
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    // Pricing here is the same as in DevolveRegistos; only the data-layer query
                    // differs.
                    var preco = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // Skipped with fewer than two warehouses, leaving stock fields as loaded.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Same query and stock handling as DevolveRegistos; only the pricing call changes, to one
        /// that also receives usaMargemAlta. That flag is declared just before the out parameter,
        /// after loCozinha.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistosPermiteMargemAlta(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno,
            bool? calculaDescontos, bool? stockArmazens, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? idCliente, bool? generico, int? pagina,
            bool? suspenso, int? numeroRegistos, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica, 
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string teCodigoBarras, bool? loCozinha,
            bool usaMargemAlta, out int totalPaginas)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            // Uses the same data-layer method as DevolveRegistos, so filters, paging and
            // totalPaginas behave the same.
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveRegistos(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia,
                idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro, pagina, numeroRegistos, generico, suspenso, campoOrdenacao, destaque, referenciaContida,
                tipoStock, designacao, ordenacaoAscedente, referenciaUnica, referencia2, teMarca, catalogoReferencia1, catalogoReferencia2, catalogoReferencia3,
                catalogoReferencia4, catalogoReferencia5, caminhoFicheiroSql, teCodigoBarras, loCozinha, out totalPaginas);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // Client values default to empty category and byPreco 0 unless a client row exists
                // and the id is positive.
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }

                foreach (var item in retorno)
                {
                    // usaMargemAlta is forwarded unchanged for every row; what it does to the
                    // price is decided inside tbDescontos_Logic.
                    var preco = logDescontos.ValidaDescontoPermiteMargemAlta( item, idCliente.GetValueOrDefault(), byPreco, teCategoria, usaMargemAlta, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // The stock step needs at least two warehouses, as in the other listings.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Prices one product for a given quantity, returning null when the id matches no product.
        /// Pricing always runs here; there is no calculaDescontos flag.
        /// </summary>
        public Model.Zensazo.PrecosArtigoModel DevolvePrecoArtigoQuantidade(int idArtigo, decimal qtd, bool usaMargemAlta, int idCliente)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            // Every filter except the id is left empty or null, ordering is ascending, only the
            // first row is kept, and totalPaginas is discarded.
            var artigo = tbArtigoDal.DevolveRegistos(idArtigo, string.Empty, null, null, null, null, null, null, string.Empty, string.Empty,
                string.Empty, null, null, null, null, string.Empty, null, null, null, string.Empty, true, null, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, caminhoFicheiroSql, string.Empty, null, out int totalPaginas).FirstOrDefault();
            if (null == artigo)
                return null;
            tbClientes_Logic logClientes = new tbClientes_Logic(con);
            // idCliente is passed as given. With 0 or below, the category and byPreco stay at
            // their defaults even if a client row comes back.
            var cliente = logClientes.DevolveRegistos(string.Empty, idCliente, string.Empty, null, null, null, null, null, null, null, null);
            string teCategoria = "";
            int byPreco = 0;
            if (cliente.Any() && idCliente > 0)
            {
                teCategoria = cliente.First().teCategoria;
                byPreco = cliente.First().byPreco;
            }
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            // The quantity goes into the pricing call, so the same product can price differently
            // for different qtd values. The list price, discounted price and discount are copied
            // into the returned PrecosArtigoModel.
            var precoDescontado = logDescontos.ValidaDescontoPermiteMargemAltaPelaQuantidade( artigo, idCliente, byPreco, teCategoria, usaMargemAlta, qtd, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
            return new Model.Zensazo.PrecosArtigoModel
            {
                Preco = nmPreco,
                PrecoDescontado = precoDescontado,
                Desconto = desconto
            };
        }

        /// <summary>
        /// Searches by reference into the lighter tbArtigosSimplificado_Model, passing
        /// pesquisaParcial to the data layer unchanged. Pricing goes through
        /// ValidaDescontoSimplificado with usaMargemAlta, and stock follows the same two-warehouse
        /// rule as the other listings.
        /// </summary>
        public List<tbArtigosSimplificado_Model> DevolveArtigosReferencia(string referencia, int? idCliente, bool? calculaDescontos, bool? stockArmazens, bool? pesquisaParcial, bool usaMargemAlta)
        {
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigosSimplificado_Model> retorno = tbArtigoDal.DevolveArtigosReferencia(referencia, pesquisaParcial);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // Defaults hold when no client is found or the id is not positive, so rows are
                // still priced.
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    // The out values come in the same order as the other pricing calls: discount
                    // first, then list price.
                    var precoDescontado = logDescontos.ValidaDescontoSimplificado(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, usaMargemAlta, out decimal nmDesconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = precoDescontado;
                    item.nmDesconto = nmDesconto;
                }
            }

            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // With fewer than two warehouses no stock is attached.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Passes the data layer's result straight back, with no pricing or stock step.
        /// </summary>
        public List<tbArtigos_Model> DevolveArtigosAlterados()
        {
            return tbArtigoDal.DevolveArtigosAlterados();
        }

        /// <summary>
        /// Unlike the other listings, prices are set only when idCliente is positive, the client
        /// exists and calculaDescontos is true. In any other case, rows keep the prices the data
        /// layer loaded.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistosSydeLio(int idArtigo, string referencia, bool? inativo, bool? servicoInterno, bool? servicoExterno,
            bool? calculaDescontos, bool? stockArmazens, int? idFamilia, int? idSubFamilia, int? idMarca, string idMarcaAuto, string idModeloAuto, string idTipoVidro, int? idCliente, bool? generico, int? pagina,
            bool? suspenso, int? numeroRegistos, string campoOrdenacao, bool? destaque, bool? referenciaContida, int? tipoStock, string designacao, bool ordenacaoAscedente, bool? referenciaUnica, 
            string referencia2, string teMarca, string catalogoReferencia1, string catalogoReferencia2, string catalogoReferencia3, string catalogoReferencia4, string catalogoReferencia5, string teCodigoBarras, bool? loCozinha,
            out int totalPaginas)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveRegistos(idArtigo, referencia, inativo, servicoInterno, servicoExterno, idFamilia,
                idSubFamilia, idMarca, idMarcaAuto, idModeloAuto, idTipoVidro, pagina, numeroRegistos, generico, suspenso, campoOrdenacao, destaque, referenciaContida,
                tipoStock, designacao, ordenacaoAscedente, referenciaUnica, referencia2, teMarca, catalogoReferencia1, catalogoReferencia2, catalogoReferencia3,
                catalogoReferencia4, catalogoReferencia5, caminhoFicheiroSql, teCodigoBarras, loCozinha, out totalPaginas);
            // A null or non-positive idCliente skips the client lookup and all pricing.
            if (idCliente > 0)
            {
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                // Only the first matching client row is used.
                var cliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null).FirstOrDefault();
                if (null != cliente)
                {
                    string teCategoria = "";
                    int byPreco = 0;
                    teCategoria = cliente.teCategoria;
                    byPreco = cliente.byPreco;
                    if (calculaDescontos.HasValue && calculaDescontos.Value)
                    {

                        foreach (var item in retorno)
                        {
                            var preco = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal nmDesconto, out decimal nmPrecoIliquido, out bool temPrecoEspecueal);
                            // When the pricing call reports a special price, nmPreco shows the
                            // discounted price instead of the gross one. For example, with gross
                            // 10 and returned price 8, nmPreco is 8 with a special price and 10
                            // without, while nmPrecoDescontado is 8 either way.
                            item.nmPreco = temPrecoEspecueal ? preco : nmPrecoIliquido;
                            item.nmPrecoDescontado = preco;
                            item.nmDesconto = nmDesconto;
                        }
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// Returns whatever the data layer's generic-product lookup gives for inNumero, with the
        /// query read from tbArtigos.sql in the SQL folder.
        /// </summary>
        public tbArtigos_Model DevolveArtigoGenerico(int inNumero)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            return tbArtigoDal.DevolveArtigoGenerico(inNumero, caminhoFicheiroSql);
        }

        /// <summary>
        /// Reads one product's stock straight from the data layer.
        /// </summary>
        public tbArtigoStock_Model DevolveStokcArtigo(int inNumero)
        {
            return tbArtigoDal.DevolveStokcArtigo(inNumero);
        }

        /// <summary>
        /// Returns the data layer's bool unchanged; saiMensagem carries its message back to the
        /// caller.
        /// </summary>
        public bool AlteraStockArtigo(tbArtigoStock_Model model, out string saiMensagem)
        {
            return tbArtigoDal.AlteraStockArtigo(model, out saiMensagem);
        }

        /// <summary>
        /// Uses the con argument instead of the instance's string. It builds its own data-layer
        /// object and passes that string to every helper, including tbArmazens_Logic. Rows come
        /// from an explicit id list rather than filters, so there is no totalPaginas.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos(List<int> idArtigo, bool? calculaDescontos, bool? stockArmazens, int? idCliente, string con)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbArtigos_Dal tbArtigosDal = new tbArtigos_Dal(con);
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigos_Model> retorno = tbArtigosDal.DevolveRegistos(idArtigo, caminhoFicheiroSql);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                // This client query passes string.Empty in two positions where most other methods
                // pass null.
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, string.Empty, string.Empty, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // loValor_Liquido stays false unless a client row exists and the id is positive,
                // so anonymous pricing shows gross prices.
                bool loValorLiquido = false;
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                    loValorLiquido = dadosCliente.First().loValor_Liquido;
                }
                foreach (var item in retorno)
                {
                    var precoDescontado = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal nmDesconto, out decimal nmPrecoIliquido, out bool temPrecoEspecueal);
                    // For a client with loValor_Liquido set, nmPreco holds the discounted price
                    // and nmDesconto is forced to 0. nmPrecoIliquido keeps the gross price in both
                    // cases. For example, with gross 10 and discounted 8, that client gets nmPreco
                    // 8 and nmDesconto 0; otherwise nmPreco is 10 with the returned discount.
                    item.nmPreco = loValorLiquido ? precoDescontado : nmPrecoIliquido;
                    item.nmPrecoDescontado = precoDescontado;
                    item.nmDesconto = loValorLiquido ? 0 : nmDesconto;
                    item.nmPrecoIliquido = nmPrecoIliquido;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                // The warehouse helper is built with the con argument here.
                tbArmazens_Logic logArmazens = new tbArmazens_Logic(con);
                var armazensEmpresa = logArmazens.DevolveTodos();
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// The discount helper is built with this instance's connection, as are the client and
        /// stock lookups.
        /// </summary>
        public List<tbArtigos_Model> DevolveArtigosTecdoc(int? idCliente, bool? calculaDescontos, bool? stockArmazens)
        {
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            // Loads the data layer's Tecdoc product set with no filter arguments; pricing and
            // stock then follow the same rules as DevolveRegistos.
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveArtigosTecdoc();
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                // Without a positive id and a client row, rows are priced with empty category and
                // byPreco 0.
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    var preco = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // Stock rows are attached only when there are at least two warehouses, one query
                // per product.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Looks up Tecdoc products by reference and brand id through the data layer's
        /// DevolveArtigoTecdoc, then applies the same optional pricing and multi-warehouse stock
        /// steps as the other listings.
        /// </summary>
        public List<tbArtigos_Model> DevolveArtigosTecdoc(string refTecdoc, int idMarca, int? idCliente, bool? calculaDescontos, bool? stockArmazens)
        {
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveArtigoTecdoc(refTecdoc, idMarca);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, null, null, null, null);
                string teCategoria = "";
                int byPreco = 0;
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    // Every returned row is priced separately with the client's category and
                    // byPreco.
                    var preco = logDescontos.ValidaDesconto(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Fetches products for an explicit list of ids using the instance connection, and prices
        /// them with usaMargemAlta. The client's loValor_Liquido flag is not applied to the prices.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistosListaIds(List<int> idsArtigos, bool? calculaDescontos, bool? stockArmazens, int? idCliente, bool usaMargemAlta)
        {
            string caminhoFicheiroSql = pastaFicheirosSql + "tbArtigos.sql";
            tbDescontos_Logic logDescontos = new tbDescontos_Logic(con);
            // Uses the instance's data-layer object, unlike the overload that takes its own con.
            List<tbArtigos_Model> retorno = tbArtigoDal.DevolveRegistos(idsArtigos, caminhoFicheiroSql);
            if (calculaDescontos.HasValue && calculaDescontos.Value)
            {
                //Obter indicacoes do cliente
                tbClientes_Logic logCliente = new tbClientes_Logic(con);
                // Same client query arguments as the con overload, with string.Empty in two
                // positions.
                var dadosCliente = logCliente.DevolveRegistos(string.Empty, idCliente.GetValueOrDefault(), string.Empty, null, null, null, null, string.Empty, string.Empty, null, null);
                string teCategoria = "";
                int byPreco = 0;
                if (dadosCliente.Any() && idCliente > 0)
                {
                    teCategoria = dadosCliente.First().teCategoria;
                    byPreco = dadosCliente.First().byPreco;
                }
                foreach (var item in retorno)
                {
                    // usaMargemAlta goes to every pricing call unchanged.
                    var preco = logDescontos.ValidaDescontoPermiteMargemAlta(item, idCliente.GetValueOrDefault(), byPreco, teCategoria, usaMargemAlta, out decimal desconto, out decimal nmPreco, out bool temPrecoEspecueal);
                    item.nmPreco = nmPreco;
                    item.nmPrecoDescontado = preco;
                    item.nmDesconto = desconto;
                }
            }
            if (stockArmazens.HasValue && stockArmazens.Value)
            {
                tbArmazens_Logic logArmazens = new tbArmazens_Logic();
                var armazensEmpresa = logArmazens.DevolveTodos();
                // With fewer than two warehouses, stock fields keep their loaded values.
                if (armazensEmpresa.Count() > 1)
                {
                    tbStocks_Logic logStocks = new tbStocks_Logic(con);
                    foreach (var item in retorno)
                    {
                        item.nmNumeroArmazens = armazensEmpresa.Count();
                        item.nmListaStocks = logStocks.DevolveRegistos(item.inNumero, 0);
                    }
                }
            }
            return retorno;
        }

        /// <summary>
        /// Searches shorter than two characters return an empty list without a database call. For
        /// example, "a" returns nothing, while "ab" reaches the data layer with existeStock and
        /// filial. A null pesquisa throws on Length.
        /// </summary>
        public List<tbArtigos_Model> DevolveRegistos_AutoComplete(string pesquisa, bool? existeStock, int filial)
        {
            if (pesquisa.Length < 2)
                return new List<tbArtigos_Model>();

            return tbArtigoDal.DevolveRegistos_AutoComplete(pesquisa, existeStock, filial);
        }

        /// <summary>
        /// Single Tecdoc product by brand id and reference, straight from the data layer.
        /// </summary>
        public tbArtigos_Model DevolveRegisto_Tecdoc(int idMarca, string refereciaC2)
        {
            return tbArtigoDal.DevolveRegisto_Tecdoc(idMarca, refereciaC2);
        }

        /// <summary>
        /// Single product by inNumero, with no pricing or stock added.
        /// </summary>
        public tbArtigos_Model DevolveRegistoInNumero(int inNumero)
        {
            return tbArtigoDal.DevolveRegistoInNumero(inNumero);
        }

        /// <summary>
        /// The model goes to the data layer unchanged; the int result and saiMensagem come back
        /// from there.
        /// </summary>
        public int NovoRegisto(tbArtigos_Model modelo, out string saiMensagem)
        {
            return tbArtigoDal.NovoRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// No checks run at this level; the bool and message are the data layer's.
        /// </summary>
        public bool AtualizaRegisto(tbArtigos_Model modelo, out string saiMensagem)
        {
            return tbArtigoDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// A separate data-layer update from AtualizaRegisto; which fields each one writes is
        /// decided there.
        /// </summary>
        public bool AtualizaRegisto_Pos(tbArtigos_Model modelo, out string saiMensagem)
        {
            return tbArtigoDal.AtualizaRegisto_Pos( modelo, out saiMensagem);
        }

        /// <summary>
        /// The whole id list goes to the data layer in one call.
        /// </summary>
        public bool AtivaArtigos(List<int> ids, out string saiMensagem)
        {
            return tbArtigoDal.AtivaArtigos(ids, out saiMensagem);
        }

        /// <summary>
        /// Deletes by inNumero through the data layer; the bool and saiMensagem are returned as the
        /// data layer sets them.
        /// </summary>
        public bool ApagaArtigo(int inNumero, out string saiMensagem)
        {
            return tbArtigoDal.ApagaArtigo(inNumero, out saiMensagem);
        }
    }
}
