/*
 * Works out the discount rule that applies to an article sold to a client, and the net price that
 * rule produces. Every rule row is loaded through the DAL, and CondicoesDesconto checks them
 * against a fixed ladder of match levels, from most to least specific, returning the first row it
 * finds. The ValidaDesconto family passes the article's identifiers to CondicoesDesconto and picks
 * a base price column, from the caller's byPreco or from the rule's price type. It then applies
 * the rule's percentage increment and up to five chained percentage discounts, and reports the
 * rounded net price, the pre-discount price and the compounded discount percentage. The quantity
 * variant can swap the rule's percentages for those of a quantity band linked to the matched rule.
 */
using Dal.Gestoc;
using Model.Gestoc;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Holds no state of its own apart from the DAL and the query folder, so each call to
    /// CondicoesDesconto or a ValidaDesconto variant reads the rule rows again through
    /// DevolveRegistos.
    /// </summary>
    public class tbDescontos_Logic
    {
        /// <summary>
        /// Set by exactly one of the two constructors and never replaced afterwards. Every rule
        /// read made by this class goes through it.
        /// </summary>
        private tbDescontos_Dal tbDescontosDal;
        /// <summary>
        /// Field initialisers run before either constructor body, so the folder is fixed when the
        /// object is built. Inside a web request it is resolved with Server.MapPath against the
        /// application root. Without an HttpContext (background jobs, tests) it is built from the
        /// AppDomain base directory. Either way it ends with a slash, so file names can be appended
        /// directly.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/Gestoc/" : HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        /// <summary>
        /// Reads the connection string from the configuration row keyed "Global_ConnectionGestoc"
        /// and uses its Valor. Use the other constructor when the connection string is already
        /// known, which avoids the configuration lookup.
        /// </summary>
        public tbDescontos_Logic()
        {
            tbDescontosDal = new tbDescontos_Dal(new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        }

        /// <summary>
        /// Passes the given connection string straight to the DAL, with no lookup and no checks.
        /// </summary>
        public tbDescontos_Logic(string con)
        {
            tbDescontosDal = new tbDescontos_Dal(con);
        }

        /// <summary>
        /// Returns every discount rule row, unfiltered, as read by the DAL from the tbDescontos.sql
        /// script in the query folder. CondicoesDesconto filters this list in memory, so the whole
        /// table is read once per price calculation.
        /// </summary>
        public List<tbDescontos_Model> DevolveRegistos()
        {
            // The DAL receives the full path of the script file rather than SQL text.
            string script = pastaFicheirosSql + "tbDescontos.sql";
            return tbDescontosDal.DevolveRegistos(script);
        }

        /// <summary>
        /// Finds the single rule for one article and client, and sets desconto to say whether any
        /// rule matched. On a rule row, a dimension left at 0 (or at defaultCategoria for the
        /// category) means the rule does not restrict that dimension. Each step below requires the
        /// given dimensions to match and every other dimension to be at its default. A step
        /// therefore only picks rules defined at exactly that level. The article-level steps are
        /// the exception: they do not look at family, subfamily, brand or group. The caller's
        /// byPreco takes no part in the matching.
        /// </summary>
        public tbDescontos_Model CondicoesDesconto(int idCliente, int idArtigo, int byPreco, int inFamilia, int inSubFamilia, int inMarca, string teCategoria, int inArtigoGrupo, out bool desconto)
        {
            // Every rule row is loaded here on each call, and all later steps filter this same
            // in-memory list.
            var lista = DevolveRegistos();
            var descontoDeCliente = new List<tbDescontos_Model>();
            // Starts as true and is only set to false at the very end, when not even the
            // all-defaults rule exists. Any earlier return therefore reports that a rule was
            // found.
            desconto = true;

            // These locals hold the values that mean "not set", both for the caller's arguments
            // and for rule columns. Zero ids count as absent: a step runs only when its inputs are
            // greater than these values. Negative ids are therefore treated like missing ones.
            int defaultIdArtigo = 0;
            int defaultIdEntidade = 0;
            string defaultCategoria = "";
            int defaultIdFamilia = 0;
            int defaultIdSubFamilia = 0;
            int defaultIdMarca = 0;
            int defaultIdArtigoGrupo = 0;

            // First level, the most specific: a rule written for this exact article and this exact
            // client. Both ids must be positive for the step to run.
            if (idArtigo > defaultIdArtigo && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo == idArtigo &&
                    p.inEntidade == idCliente &&
                    p.teCategoria.Contains(defaultCategoria)
                    ).ToList();

                // Every step handles duplicates the same way. The step code is passed to
                // ReportarErro, and only the first row in DAL order is kept, so the Single call
                // below cannot throw on more than one element. Which duplicate wins therefore
                // depends on the order in which the rows come back.
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                // Any() guards Single(), so an empty result moves on to the next step instead of
                // throwing.
                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Second level: a rule for this article with no client, limited to the caller's
            // category. It only runs when the caller supplied a category different from
            // defaultCategoria.
            if(idArtigo > defaultIdArtigo && teCategoria != null && teCategoria != defaultCategoria)
            {
                // The match is substring-based, with the caller's category containing the rule's.
                // For example, a rule with category "A" matches a caller category of "AB", but a
                // rule with "AB" does not match a caller of "A".
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo == idArtigo &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();

            }

            // From here on, the steps match on family, subfamily, brand and article group, with
            // the article column required to be at its default. All four ids plus client plus
            // category are the most specific combination, so it is tried first. Any missing id (0)
            // makes the whole step skip.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo && idCliente > defaultIdEntidade && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inEntidade == idCliente &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo
                    ).ToList();

                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("2.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Same four product ids and client as the step above, but for rules that carry no
            // category. It reports under the same step code as the previous step, so a logged code
            // alone does not tell the two apart.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inEntidade == idCliente &&
                    p.inArtigo == defaultIdArtigo &&
                    p.teCategoria == defaultCategoria
                    ).ToList();

                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("2.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Same four product ids but with no client: a general rule for this product
            // combination, limited by category.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("2.2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family, subfamily and brand for this client, where the rule leaves article group at
            // its default. The ladder keeps narrowing this way: drop the least general id, first
            // try it with client, then with category.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inEntidade == idCliente &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("3", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family, subfamily and brand without a client, limited by the caller's category, with
            // group and article at defaults.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("4", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and subfamily for this client. Unlike the other category tests, this one runs
            // even without a caller category and checks the reverse direction: the rule's category
            // must contain the caller's. A null caller category is replaced by defaultCategoria
            // before the test.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inEntidade == idCliente &&
                    p.teCategoria.Contains(teCategoria ?? defaultCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("5", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and subfamily without a client, limited by category, with brand, group and
            // article at defaults.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("6", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family, brand and group for this client. Subfamily is skipped at this level, so the
            // rule must leave it at its default.
            if (inFamilia > defaultIdFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inMarca == inMarca &&
                    p.inEntidade == idCliente &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.teCategoria == defaultCategoria &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("6.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family, brand and group without a client, limited by category.
            if (inFamilia > defaultIdFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inEntidade == defaultIdEntidade &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("6.2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and brand for this client, with subfamily, group, article and category at
            // defaults.
            if (inFamilia > defaultIdFamilia && inMarca > defaultIdMarca && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inMarca == inMarca &&
                    p.inEntidade == idCliente &&
                    p.teCategoria == defaultCategoria &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("7", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and brand without a client, limited by category.
            if (inFamilia > defaultIdFamilia && inMarca > defaultIdMarca && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inMarca == inMarca &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("8", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and group for this client, with brand and subfamily at defaults.
            if (inFamilia > defaultIdFamilia && inArtigoGrupo > defaultIdArtigoGrupo && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.teCategoria == defaultCategoria &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inEntidade == idCliente
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("8.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and group without a client, limited by category.
            if (inFamilia > defaultIdFamilia && inArtigoGrupo > defaultIdArtigoGrupo && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("8.2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family alone for this client. This is the last client-specific step that needs a
            // family; the rules with the same ids but no client or category come later, from the
            // article-only step onwards.
            if (idCliente > defaultIdEntidade && inFamilia > defaultIdFamilia)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inEntidade == idCliente &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.teCategoria.Contains(defaultCategoria)
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("9", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family alone without a client, limited by category. This is the last
            // category-limited step that involves the family.
            if (inFamilia > defaultIdFamilia && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("10", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Article-only rule with no client and no category. It sits below all the client and
            // category family steps. For example, an article in family 3 sold to client 12 gets a
            // family-3-for-client-12 rule before a general rule for the article itself.
            if (idArtigo > defaultIdArtigo)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo == idArtigo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("11", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // From here the family-based steps drop both client and category, so they cover
            // general price lists. They run from the most ids to the fewest: all four, then family
            // with subfamily and brand, then other subsets, and finally family alone.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca && inArtigoGrupo > defaultIdArtigoGrupo)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("12.0", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inMarca > defaultIdMarca)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("12", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia && inArtigoGrupo > defaultIdArtigoGrupo)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("12.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family and subfamily general rule, with brand and group at defaults.
            if (inFamilia > defaultIdFamilia && inSubFamilia > defaultIdSubFamilia)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inSubFamilia == inSubFamilia &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("13", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            if (inFamilia > defaultIdFamilia && inMarca > defaultIdMarca)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inMarca == inMarca &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("14", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            if (inFamilia > defaultIdFamilia && inArtigoGrupo > defaultIdArtigoGrupo)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("14.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Family-only general rule. This is the last step that looks at the family. Everything
            // after it requires the rule's family and subfamily to be at defaults.
            if (inFamilia > defaultIdFamilia)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inFamilia == inFamilia &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("15", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Steps from here match on group, brand, client or category only, for rules written
            // without any family. Group with brand and client is tried first.
            if (inArtigoGrupo > defaultIdArtigoGrupo && inMarca > defaultIdMarca && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inMarca == inMarca &&
                    p.inEntidade == idCliente &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("15.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Group with brand, limited by category, with no client.
            if (inArtigoGrupo > defaultIdArtigoGrupo && inMarca > defaultIdMarca && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inMarca == inMarca &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inEntidade == defaultIdEntidade &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("15.2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Brand alone for this client.
            if (inMarca > defaultIdMarca && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inMarca == inMarca &&
                    p.inEntidade == idCliente &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("16", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Brand alone without a client, limited by category.
            if (inMarca > defaultIdMarca && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inMarca == inMarca &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("17", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Article group alone for this client.
            if (inArtigoGrupo > defaultIdArtigoGrupo && idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inEntidade == idCliente &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("17.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Article group alone without a client, limited by category.
            if (inArtigoGrupo > defaultIdArtigoGrupo && teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("17.2", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Group with brand as a general rule, with no client and no category.
            if (inArtigoGrupo > defaultIdArtigoGrupo && inMarca > defaultIdMarca)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inMarca == inMarca &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("17.3", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // A client-wide rule: this client, with every product dimension and the category at
            // defaults.
            if (idCliente > defaultIdEntidade)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inEntidade == idCliente &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("18", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // A category-wide rule with every other dimension at defaults, matched by the same
            // substring test as the other category steps.
            if (teCategoria != null && teCategoria != defaultCategoria)
            {
                descontoDeCliente = lista.Where(p =>
                    teCategoria.Contains(p.teCategoria) &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade
                    ).ToList();

                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("19", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Brand-wide general rule.
            if (inMarca > defaultIdMarca)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inMarca == inMarca &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inArtigo_Grupo == defaultIdArtigoGrupo &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("20", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Article-group-wide general rule.
            if (inArtigoGrupo > defaultIdArtigoGrupo)
            {
                descontoDeCliente = lista.Where(p =>
                    p.inArtigo_Grupo == inArtigoGrupo &&
                    p.inArtigo == defaultIdArtigo &&
                    p.inFamilia == defaultIdFamilia &&
                    p.inSubFamilia == defaultIdSubFamilia &&
                    p.inMarca == defaultIdMarca &&
                    p.inEntidade == defaultIdEntidade &&
                    p.teCategoria == defaultCategoria
                    ).ToList();
                if (descontoDeCliente.Count > 1)
                {
                    ReportarErro("20.1", idArtigo, idCliente);
                    descontoDeCliente = descontoDeCliente.Take(1).ToList();
                }

                if (descontoDeCliente.Any())
                    return descontoDeCliente.Single();
            }

            // Last resort: a row with every dimension at its default, which acts as the global
            // rule. It is tried with no guard, so even a call with all ids 0 and no category can
            // return it.
            descontoDeCliente = lista.Where(p =>
                p.inArtigo == defaultIdArtigo &&
                p.inFamilia == defaultIdFamilia &&
                p.inSubFamilia == defaultIdSubFamilia &&
                p.inMarca == defaultIdMarca &&
                p.inEntidade == defaultIdEntidade &&
                p.teCategoria == defaultCategoria &&
                p.inArtigo_Grupo == defaultIdArtigoGrupo
                ).ToList();
            if (descontoDeCliente.Count > 1)
            {
                ReportarErro("21", idArtigo, idCliente);
                descontoDeCliente = descontoDeCliente.Take(1).ToList();
            }

            // With no row at any level, the caller gets an empty model and desconto false. The
            // callers read the percentages from that model whether or not a rule was found.
            if (descontoDeCliente.Any())
                return descontoDeCliente.Single();
            else
            {
                desconto = false;
                return new tbDescontos_Model();
            }
        }

        /// <summary>
        /// Returns the net unit price of the article for this client, rounded to 2 decimals. The
        /// out values are: precoIliquido, the price after the increment but before discounts;
        /// incremento, whether a non-zero increment was applied; descontoTotal, the five discounts
        /// compounded into one percentage. Worked example with base price 50.00, increment 10 and
        /// discounts 10 and 5: 50.00 plus 5.00 gives 55.00. The 10% discount takes 5.50, giving
        /// 49.50. The 5% discount takes 2.475, which rounds to 2.48, giving 47.02. descontoTotal is
        /// 14.5.
        /// </summary>
        public decimal ValidaDesconto(tbArtigos_Model artigo, int idCliente, int byPreco, string teCategoria, out decimal descontoTotal, out decimal precoIliquido, out bool incremento)
        {
            bool desconto;
            // The article's own number, family, subfamily, brand and group are the lookup keys, so
            // they must be filled in on the model passed here.
            var descontoDevolvido = CondicoesDesconto(idCliente, artigo.inNumero, byPreco, artigo.inFamilia, artigo.inSubFamilia, artigo.inMarca, teCategoria, artigo.inArtigo_Grupo, out desconto);
            decimal descontoTotal2 = 0;
            // A running remainder that starts at 100. Each discount removes its percentage of what
            // is left, and the complement becomes descontoTotal.
            decimal valorDesconto = 100;
            // The sales price is the base whenever the price-type block below is skipped, that is
            // when the rule has no price type and byPreco is 0 or negative.
            decimal precoBase = artigo.moPreco_Venda;

            if (descontoDevolvido.tePreco_Tipo != null || byPreco > 0)
            {
                // A byPreco of 2 or more overrides the rule. A byPreco of 1 or less defers to the
                // rule's type, or to "1" when no rule matched or it has no type. The type is
                // lower-cased here and upper-cased in the switch, so "c" and "C" both reach the cost
                // case.
                string tipo = byPreco > 1 ? byPreco.ToString() : (
                                desconto && descontoDevolvido.tePreco_Tipo != null ? descontoDevolvido.tePreco_Tipo.ToLower() : "1"
                    );
                // The case labels are compared after upper-casing, so the lower-cased rule type
                // still matches "C".
                switch (tipo.ToUpper())
                {
                    // "0" and "C" both select the cost price.
                    case "0":
                    case "C":
                        precoBase = artigo.moPreco_Custo;
                        break;
                    case "1":
                        precoBase = artigo.moPreco_Venda;
                        break;
                    case "2":
                        precoBase = artigo.moPreco_Revenda;
                        break;
                    case "3":
                        precoBase = artigo.moPreco_Primeiro;
                        break;
                    case "4":
                        precoBase = artigo.moPreco_Segundo;
                        break;
                    case "5":
                        precoBase = artigo.moPreco_Terceiro;
                        break;
                    // Any type not listed, such as a byPreco of 7, falls back to the sales price
                    // rather than failing.
                    default:
                        precoBase = artigo.moPreco_Venda;
                        break;
                }
            }

            // Set before the increment so that, without an increment, the pre-discount price is
            // just the chosen base price.
            precoIliquido = precoBase;
            incremento = false;

            // Written as "below or above zero", so only an increment of exactly 0 is skipped. A
            // negative increment lowers the price, and precoIliquido then reflects the lowered
            // figure.
            if (descontoDevolvido.nuIncremento < 0 || descontoDevolvido.nuIncremento > 0)
            {
                // A plain markup on the base, rounded to 2 decimals before it is added. For
                // example, 80.00 with 12.5 gives 10.00, and the base becomes 90.00.
                precoBase += Math.Round((precoBase * (decimal)descontoDevolvido.nuIncremento) / 100, 2);
                precoIliquido = precoBase;
                incremento = true;
            }

            // Each discount applies to the price left after the previous one, not to the original
            // base. A negative discount raises the price by that percentage.
            if (descontoDevolvido.nuDesconto < 0 || descontoDevolvido.nuDesconto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto) / 100, 2);

            // The running percentage is updated even when the discount is zero, which leaves it
            // unchanged, and it is not rounded. descontoTotal can therefore have more than 2
            // decimals, while the price steps are each rounded.
            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto) / 100);
            valorDesconto -= descontoTotal2;

            // The second to fifth discounts repeat the same pattern: reduce the price by a rounded
            // share, then shrink the remainder by the same percentage.
            if (descontoDevolvido.nuDesconto_Segundo < 0 || descontoDevolvido.nuDesconto_Segundo > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Terceiro < 0 || descontoDevolvido.nuDesconto_Terceiro > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quarto < 0 || descontoDevolvido.nuDesconto_Quarto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quinto < 0 || descontoDevolvido.nuDesconto_Quinto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100);
            valorDesconto -= descontoTotal2;

            // Compounded, not summed. Discounts of 10 and 5 leave 85.5 of 100, so the total is
            // 14.5 rather than 15.
            descontoTotal = 100 - valorDesconto;

            // Math.Round on a decimal with no mode rounds half to even. For example, 2.345 becomes
            // 2.34 and 2.355 becomes 2.36.
            return Math.Round(precoBase, 2);
        }

        /// <summary>
        /// Same flow as ValidaDesconto, except for the increment, which can be applied as a margin
        /// on the selling price when usaMargemAlta is true. Unlike ValidaDesconto, the choice of
        /// price type uses the rule's type whenever a rule matched and byPreco is 1 or less.
        /// </summary>
        public decimal ValidaDescontoPermiteMargemAlta(tbArtigos_Model artigo, int idCliente, int byPreco, string teCategoria, bool usaMargemAlta, out decimal descontoTotal, out decimal precoIliquido, out bool incremento)
        {
            bool desconto;
            var descontoDevolvido = CondicoesDesconto(idCliente, artigo.inNumero, byPreco, artigo.inFamilia, artigo.inSubFamilia, artigo.inMarca, teCategoria, artigo.inArtigo_Grupo, out desconto);
            decimal descontoTotal2 = 0;
            decimal valorDesconto = 100;
            decimal precoBase = artigo.moPreco_Venda;

            if (descontoDevolvido.tePreco_Tipo != null || byPreco > 0)
            {
                // When byPreco is above 1 it wins. Otherwise a matched rule supplies the type and
                // an unmatched lookup uses "1", the sales price.
                string tipo = byPreco > 1 ? byPreco.ToString() : (
                                desconto ? descontoDevolvido.tePreco_Tipo.ToLower() : "1"
                    );
                switch (tipo.ToUpper())
                {
                    case "0":
                    case "C":
                        precoBase = artigo.moPreco_Custo;
                        break;
                    case "1":
                        precoBase = artigo.moPreco_Venda;
                        break;
                    case "2":
                        precoBase = artigo.moPreco_Revenda;
                        break;
                    case "3":
                        precoBase = artigo.moPreco_Primeiro;
                        break;
                    case "4":
                        precoBase = artigo.moPreco_Segundo;
                        break;
                    case "5":
                        precoBase = artigo.moPreco_Terceiro;
                        break;
                    default:
                        precoBase = artigo.moPreco_Venda;
                        break;
                }
            }

            precoIliquido = precoBase;
            incremento = false;
            // Only a non-zero increment changes the price. Negative values lower it through either
            // formula.
            if (descontoDevolvido.nuIncremento < 0 || descontoDevolvido.nuIncremento > 0)
            {
                decimal valorIncremento = 0;

                if (usaMargemAlta)
                {
                    // Margin mode treats the increment as a share of the final price, not of the
                    // cost. For example, base 100 with increment 20 gives 100 / 0.8 = 125, so 25
                    // is added instead of 20. The divisor is 1 minus the increment over 100, so
                    // the increment has to stay below 100 for a positive result.
                    valorIncremento = ((precoBase / (1 - (decimal)(descontoDevolvido.nuIncremento / 100)) - precoBase));
                }
                else
                {
                    // Plain markup: base 100 with increment 20 adds 20.
                    valorIncremento = precoBase * (decimal)descontoDevolvido.nuIncremento / 100;
                }

                // Here the increment is added unrounded, unlike in ValidaDesconto. Only
                // precoIliquido is rounded, so the discounts below start from the full-precision
                // price.
                precoBase += valorIncremento;
                // For example, 10.00 with a margin of 30 gives 14.285714…, so precoIliquido is
                // 14.29 while the discounts work from the unrounded value.
                precoIliquido = Math.Round(precoBase, 2);
                incremento = true;
            }

            // Discount steps and the compounded total work exactly as in ValidaDesconto, applied
            // to the price left after the increment.
            if (descontoDevolvido.nuDesconto < 0 || descontoDevolvido.nuDesconto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Segundo < 0 || descontoDevolvido.nuDesconto_Segundo > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Terceiro < 0 || descontoDevolvido.nuDesconto_Terceiro > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quarto < 0 || descontoDevolvido.nuDesconto_Quarto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quinto < 0 || descontoDevolvido.nuDesconto_Quinto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100);
            valorDesconto -= descontoTotal2;

            // Reported as the compounded percentage of the five rule discounts. The increment is
            // not included.
            descontoTotal = 100 - valorDesconto;

            // The final price is rounded to 2 decimals, half to even.
            return Math.Round(precoBase, 2);
        }

        /// <summary>
        /// Adds quantity bands to ValidaDescontoPermiteMargemAlta. Once the rule is found, the
        /// bands linked to its inCodigo are read. When qtd falls inside a band, that band's
        /// increment and five discounts are used instead of the rule's. Otherwise the rule's own
        /// percentages apply, exactly as in ValidaDescontoPermiteMargemAlta. The base price column
        /// is still chosen from byPreco and the rule's type either way.
        /// </summary>
        public decimal ValidaDescontoPermiteMargemAltaPelaQuantidade(tbArtigos_Model artigo, int idCliente, int byPreco, string teCategoria, bool usaMargemAlta, decimal qtd, out decimal descontoTotal, out decimal precoIliquido, out bool incremento)
        {
            bool desconto;
            var descontoDevolvido = CondicoesDesconto(idCliente, artigo.inNumero, byPreco, artigo.inFamilia, artigo.inSubFamilia, artigo.inMarca, teCategoria, artigo.inArtigo_Grupo, out desconto);
            decimal descontoTotal2 = 0;
            decimal valorDesconto = 100;
            decimal precoBase = artigo.moPreco_Venda;

            if (descontoDevolvido.tePreco_Tipo != null || byPreco > 0)
            {
                // Same price-type choice as ValidaDescontoPermiteMargemAlta: byPreco above 1 wins,
                // then a matched rule's type, then "1".
                string tipo = byPreco > 1 ? byPreco.ToString() : (
                                desconto ? descontoDevolvido.tePreco_Tipo.ToLower() : "1"
                    );
                switch (tipo.ToUpper())
                {
                    case "0":
                    case "C":
                        precoBase = artigo.moPreco_Custo;
                        break;
                    case "1":
                        precoBase = artigo.moPreco_Venda;
                        break;
                    case "2":
                        precoBase = artigo.moPreco_Revenda;
                        break;
                    case "3":
                        precoBase = artigo.moPreco_Primeiro;
                        break;
                    case "4":
                        precoBase = artigo.moPreco_Segundo;
                        break;
                    case "5":
                        precoBase = artigo.moPreco_Terceiro;
                        break;
                    default:
                        precoBase = artigo.moPreco_Venda;
                        break;
                }
            }

            precoIliquido = precoBase;
            incremento = false;

            // The quantity band lookup is made on every call, after the base price is fixed, and
            // is keyed by the code of the rule just matched.
            var DescontProdutoQ = new tbDescontos_Quantidade_Logic();
            var lista = DescontProdutoQ.DevolveRegistos(descontoDevolvido.inCodigo);
            // Both band limits are inclusive, and qtd is converted to float for the comparison.
            // With bands 1–9 and 10–49, a quantity of 10 picks the second band. If bands overlap,
            // the first one in the returned order wins. A quantity outside every band leaves this
            // null.
            var descontoPelaQuantidade = lista.Where(x => (float)qtd >= x.nuMinimo && (float)qtd <= x.nuMaximo).FirstOrDefault();

            // A matching band replaces the rule's increment and discounts completely. The rule's
            // own percentages are not combined with the band's.
            if (descontoPelaQuantidade != null)
            {
                // The band's increment follows the same two formulas as the rule's: margin on the
                // selling price when usaMargemAlta is true, plain markup otherwise.
                if (descontoPelaQuantidade.nuIncremento < 0 || descontoPelaQuantidade.nuIncremento > 0)
                {
                    decimal valorIncremento = 0;

                    if (usaMargemAlta)
                    {
                        valorIncremento = ((precoBase / (1 - (decimal)(descontoPelaQuantidade.nuIncremento / 100)) - precoBase));
                    }
                    else
                    {
                        valorIncremento = precoBase * (decimal)descontoPelaQuantidade.nuIncremento / 100;
                    }

                    precoBase += valorIncremento;
                    precoIliquido = Math.Round(precoBase, 2);
                    incremento = true;
                }

                // The band's first discount is stored as nuDesconto_Primeiro, whereas the rule's
                // is nuDesconto. The remaining four band discounts follow the rule's naming.
                if (descontoPelaQuantidade.nuDesconto_Primeiro < 0 || descontoPelaQuantidade.nuDesconto_Primeiro > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoPelaQuantidade.nuDesconto_Primeiro) / 100, 2);

                // The compounded total is built from the band's discounts only. For example, bands
                // of 20 and 10 give 100 → 80 → 72, so descontoTotal is 28.
                descontoTotal2 = ((valorDesconto * (decimal)descontoPelaQuantidade.nuDesconto_Primeiro) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoPelaQuantidade.nuDesconto_Segundo < 0 || descontoPelaQuantidade.nuDesconto_Segundo > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoPelaQuantidade.nuDesconto_Segundo) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoPelaQuantidade.nuDesconto_Segundo) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoPelaQuantidade.nuDesconto_Terceiro < 0 || descontoPelaQuantidade.nuDesconto_Terceiro > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoPelaQuantidade.nuDesconto_Terceiro) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoPelaQuantidade.nuDesconto_Terceiro) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoPelaQuantidade.nuDesconto_Quarto < 0 || descontoPelaQuantidade.nuDesconto_Quarto > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoPelaQuantidade.nuDesconto_Quarto) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoPelaQuantidade.nuDesconto_Quarto) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoPelaQuantidade.nuDesconto_Quinto < 0 || descontoPelaQuantidade.nuDesconto_Quinto > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoPelaQuantidade.nuDesconto_Quinto) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoPelaQuantidade.nuDesconto_Quinto) / 100);
                valorDesconto -= descontoTotal2;

                // This branch returns here, so the rule-based branch below only runs when no band
                // matched.
                descontoTotal = 100 - valorDesconto;

                return Math.Round(precoBase, 2);
            }
            else
            {
                // With no band for this quantity, the calculation is the same as
                // ValidaDescontoPermiteMargemAlta, using the rule's increment and discounts.
                if (descontoDevolvido.nuIncremento < 0 || descontoDevolvido.nuIncremento > 0)
                {
                    decimal valorIncremento = 0;

                    if (usaMargemAlta)
                    {
                        valorIncremento = ((precoBase / (1 - (decimal)(descontoDevolvido.nuIncremento / 100)) - precoBase));
                    }
                    else
                    {
                        valorIncremento = precoBase * (decimal)descontoDevolvido.nuIncremento / 100;
                    }

                    precoBase += valorIncremento;
                    precoIliquido = Math.Round(precoBase, 2);
                    incremento = true;
                }

                if (descontoDevolvido.nuDesconto < 0 || descontoDevolvido.nuDesconto > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoDevolvido.nuDesconto_Segundo < 0 || descontoDevolvido.nuDesconto_Segundo > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoDevolvido.nuDesconto_Terceiro < 0 || descontoDevolvido.nuDesconto_Terceiro > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoDevolvido.nuDesconto_Quarto < 0 || descontoDevolvido.nuDesconto_Quarto > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100);
                valorDesconto -= descontoTotal2;

                if (descontoDevolvido.nuDesconto_Quinto < 0 || descontoDevolvido.nuDesconto_Quinto > 0)
                    precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100, 2);

                descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100);
                valorDesconto -= descontoTotal2;

                // As in the band branch, the total is the compounded rule discounts, with the
                // increment excluded.
                descontoTotal = 100 - valorDesconto;

                return Math.Round(precoBase, 2);
            }
        }

        /// <summary>
        /// Same calculation as ValidaDescontoPermiteMargemAlta, including margin mode and the
        /// unrounded increment, but for the lighter article model. That model must carry the same
        /// id, family, subfamily, brand, group and six price fields.
        /// </summary>
        public decimal ValidaDescontoSimplificado(tbArtigosSimplificado_Model artigo, int idCliente, int byPreco, string teCategoria, bool usaMargemAlta, out decimal descontoTotal, out decimal precoIliquido, out bool incremento)
        {
            bool desconto;
            // The lookup keys come from the simplified model, so it must hold the same identifiers
            // as the full article for the same rule to be found.
            var descontoDevolvido = CondicoesDesconto(idCliente, artigo.inNumero, byPreco, artigo.inFamilia, artigo.inSubFamilia, artigo.inMarca, teCategoria, artigo.inArtigo_Grupo, out desconto);
            decimal descontoTotal2 = 0;
            decimal valorDesconto = 100;
            decimal precoBase = artigo.moPreco_Venda;

            if (descontoDevolvido.tePreco_Tipo != null || byPreco > 0)
            {
                // byPreco above 1 wins. Otherwise a matched rule's type is used, and when nothing
                // matched the sales price "1" applies.
                string tipo = byPreco > 1 ? byPreco.ToString() : (
                                desconto ? descontoDevolvido.tePreco_Tipo.ToLower() : "1"
                    );
                switch (tipo.ToUpper())
                {
                    case "0":
                    case "C":
                        precoBase = artigo.moPreco_Custo;
                        break;
                    case "1":
                        precoBase = artigo.moPreco_Venda;
                        break;
                    case "2":
                        precoBase = artigo.moPreco_Revenda;
                        break;
                    case "3":
                        precoBase = artigo.moPreco_Primeiro;
                        break;
                    case "4":
                        precoBase = artigo.moPreco_Segundo;
                        break;
                    case "5":
                        precoBase = artigo.moPreco_Terceiro;
                        break;
                    default:
                        precoBase = artigo.moPreco_Venda;
                        break;
                }
            }

            precoIliquido = precoBase;
            incremento = false;
            if (descontoDevolvido.nuIncremento < 0 || descontoDevolvido.nuIncremento > 0)
            {
                decimal valorIncremento = 0;

                if (usaMargemAlta)
                {
                    // Margin mode: base 50 with increment 50 gives 50 / 0.5 = 100, so 50 is added.
                    // In markup mode the same inputs add 25.
                    valorIncremento = ((precoBase / (1 - (decimal)(descontoDevolvido.nuIncremento / 100)) - precoBase));
                }
                else
                {
                    valorIncremento = precoBase * (decimal)descontoDevolvido.nuIncremento / 100;
                }

                precoBase += valorIncremento;
                // Only the reported pre-discount price is rounded. The working price keeps full
                // precision for the discount steps.
                precoIliquido = Math.Round(precoBase, 2);
                incremento = true;
            }

            // The five discounts are applied one after another, each rounded to 2 decimals and
            // each taken from the price left by the previous one.
            if (descontoDevolvido.nuDesconto < 0 || descontoDevolvido.nuDesconto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Segundo < 0 || descontoDevolvido.nuDesconto_Segundo > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Segundo) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Terceiro < 0 || descontoDevolvido.nuDesconto_Terceiro > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Terceiro) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quarto < 0 || descontoDevolvido.nuDesconto_Quarto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quarto) / 100);
            valorDesconto -= descontoTotal2;

            if (descontoDevolvido.nuDesconto_Quinto < 0 || descontoDevolvido.nuDesconto_Quinto > 0)
                precoBase -= Math.Round((precoBase * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100, 2);

            descontoTotal2 = ((valorDesconto * (decimal)descontoDevolvido.nuDesconto_Quinto) / 100);
            valorDesconto -= descontoTotal2;

            // Compounded from the five rule discounts. For example, 10, 10 and 10 give 100 → 90 →
            // 81 → 72.9, so the total is 27.1.
            descontoTotal = 100 - valorDesconto;

            // The returned price is rounded half to even to 2 decimals.
            return Math.Round(precoBase, 2);
        }

        private void ReportarErro(string nrCondicao, int idArtigo, int idCliente)
        {
            try
            {
            }
            catch
            {
            }
        }
    }
}
