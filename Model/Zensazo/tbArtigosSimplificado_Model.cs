/*
 * Holds the first twenty-one properties of tbArtigos_Model in the same order and with the same
 * names and types, so copying by name in either direction transfers each of them.
 */
using System.Collections.Generic;

namespace Model.Zensazo
{
    public class tbArtigosSimplificado_Model
    {
        public int inNumero { get; set; }

        public string teReferencia { get; set; }

        public string teDesignacao { get; set; }

        public string teCodigo { get; set; }

        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inMarca { get; set; }

        public int inArtigo_Grupo { get; set; }

        public string teMarca_Descricao { get; set; }

        public decimal moPreco_Custo { get; set; }

        public decimal moPreco_Venda { get; set; }

        public decimal moPreco_Revenda { get; set; }

        public decimal moPreco_Primeiro { get; set; }

        public decimal moPreco_Segundo { get; set; }

        public decimal moPreco_Terceiro { get; set; }

        /// <summary>
        /// A double while the prices are decimal, so any arithmetic that mixes them needs an
        /// explicit cast.
        /// </summary>
        public double nuStock_Real { get; set; }

        public decimal nmPreco { get; set; }

        public decimal nmPrecoDescontado { get; set; }

        public decimal nmDesconto { get; set; }

        public int nmNumeroArmazens { get; set; }

        /// <summary>
        /// There is no initialiser, so nmListaStocks is null until a caller sets it; check it
        /// before iterating.
        /// </summary>
        public List<tbStocks_Model> nmListaStocks { get; set; }
    }
}
