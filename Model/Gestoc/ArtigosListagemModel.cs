/*
 * An article row for listings: id, both references, designation, family and subfamily, price,
 * stock, location and an inactive flag, plus its publications, catalogue settings and list of
 * applications.
 */
using System.Collections.Generic;

namespace Model.Gestoc
{
    public class ArtigosListagemModel
    {
        public int Id { get; set; }

        public string Referencia { get; set; }

        public string ReferenciaSegunda { get; set; }

        public string Designacao { get; set; }

        public int IdFamilia { get; set; }

        public int IdSubFamilia { get; set; }

        public decimal Preco { get; set; }

        public decimal Stock { get; set; }

        public string Localizacao { get; set; }

        public bool Inativo { get; set; }

        /// <summary>
        /// The class creates none of the three linked members, so each stays null until it is
        /// assigned.
        /// </summary>
        public List<tbWebS_PublicacoesArtigos_Model> PublicacoesArtigos { get; set; }

        public tbWebS_CatalogosDefinicoes_Model Catalogo { get; set; }

        public List<tbWebS_CatalogosArtigos_Model> ListaAplicacoes { get; set; }
    }
}
