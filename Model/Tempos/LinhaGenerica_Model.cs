/*
 * Gives one line shape to three source line types. Each constructor first copies the source's
 * same-named properties by reflection, then sets the document type and number from source fields
 * with different names. Copia is the shared engine for this, and Documento_Model uses it for
 * headers too.
 */
using System;
using System.Linq;
using Model.Zensazo;

namespace Model.Tempos
{
    /// <summary>
    /// A sales line of any level (sales, delivery note or order line), as Tempos_Logic reads and writes it.
    /// </summary>
    public class LinhaGenerica_Model
    {
        public int inCodigo { get; set; }
        public string teDocumento_tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int inNumero_Linha { get; set; }
        public int byArmazem { get; set; }
        public int byFilial { get; set; }
        public int inCentro { get; set; }
        public int inEntidade { get; set; }
        public int inFuncionario { get; set; }
        public int byOperador { get; set; }
        public int inArtigo { get; set; }
        public string teArtigo_Codigo { get; set; }
        public string teReferencia { get; set; }
        public string teDescricao { get; set; }
        public string teUnidade { get; set; }
        public string teComplementar_Referencia { get; set; }
        public string teComplementar_Marca { get; set; }
        public string teProcesso { get; set; }
        public bool loGenerico { get; set; }
        public bool loNumero_Serie { get; set; }
        public bool loServico_Externo { get; set; }
        public bool loServico_Interno { get; set; }
        public bool loStock { get; set; }
        public bool nmCalculaPrecos { get; set; }
        /// <summary>
        /// This is a float, so a decimal or double that Copia converts into it keeps only about
        /// seven significant digits.
        /// </summary>
        public float nuQuantidade { get; set; }
        public float moPreco_Unitario_Bruto { get; set; }
        public decimal moPreco_Unitario_Liquido { get; set; }
        public decimal moPreco_Total_Bruto { get; set; }
        public decimal moPreco_Total_Liquido { get; set; }
        public decimal moCompra_Preco { get; set; }
        public float nuCompra_Desconto { get; set; }
        public float nuDesconto_Linha_Primeiro_Percentagem { get; set; }
        public float nuIva_Taxa { get; set; }
        public float moPreco_Medio { get; set; }
        public DateTime dhData { get; set; }
        public DateTime dhData_Hora { get; set; }
        public DateTime dhData_Execucao { get; set; }

        public LinhaGenerica_Model()
        {
        }

        public LinhaGenerica_Model(tbVendas_Linhas_Model linha)
        {
            Copia(linha, this);
            // The property is spelled teDocumento_tipo with a lower-case t, so Copia's
            // case-sensitive match never fills it from teDocumento_Tipo; this line does.
            teDocumento_tipo = linha.teDocumento_Tipo;
        }

        public LinhaGenerica_Model(tbVendas_Guias_Linhas_Model linha)
        {
            // This runs before the two assignments, so the guide's own type and number override
            // anything Copia wrote into these properties.
            Copia(linha, this);
            teDocumento_tipo = linha.teGuia_Tipo;
            inDocumento_Numero = linha.inGuia_Numero;
        }

        public LinhaGenerica_Model(tbVendas_Encomendas_Linhas_Model linha)
        {
            // The same order applies here: the order's type and number are set after Copia and win
            // over it.
            Copia(linha, this);
            teDocumento_tipo = linha.teEncomenda_Tipo;
            inDocumento_Numero = linha.inEncomenda_Numero;
        }

        /// <summary>
        /// Copies every property of origem that destino has under the same name, converting the number types.
        /// </summary>
        public static void Copia(object origem, object destino)
        {
            // The dictionary is keyed by exact name with the default case-sensitive comparer.
            // Destination properties without a setter are left out, so they are never written.
            var propriedades = destino.GetType().GetProperties().Where(p => p.CanWrite).ToDictionary(p => p.Name);
            // Indexers are skipped, because GetValue without index arguments throws on them.
            foreach (var p in origem.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var valor = p.GetValue(origem);
                // A null value keeps the destination's current value, such as a field initialiser.
                // A source name with no writable match is ignored.
                if (valor == null || !propriedades.TryGetValue(p.Name, out var alvo)) continue;
                // Unwraps Nullable<T>, so an int value can go into an int? target.
                var tipo = Nullable.GetUnderlyingType(alvo.PropertyType) ?? alvo.PropertyType;
                // A value of the same or a derived type is assigned as is. Otherwise IConvertible
                // values go through Convert.ChangeType: decimal 12.5 becomes float 12.5, a double
                // 2.5 bound for an int becomes 2 by banker's rounding, and an int? source reads
                // back as a boxed int. ChangeType throws on bad text or overflow, which leaves
                // destino partly filled; values of non-convertible types are skipped.
                if (tipo.IsAssignableFrom(p.PropertyType)) alvo.SetValue(destino, valor);
                else if (valor is IConvertible && typeof(IConvertible).IsAssignableFrom(tipo)) alvo.SetValue(destino, Convert.ChangeType(valor, tipo));
            }
        }
    }
}
