using System;
using System.Linq;

namespace Dal.GestocOnline.Data.Notificacoes
{
    /// <summary>
    /// The "...Parametro" lookups name a column of the model; only the model's own property names are let into the SQL.
    /// </summary>
    internal static class Parametro
    {
        public static string Coluna<T>(string parametro)
        {
            var coluna = typeof(T).GetProperties().Select(p => p.Name).FirstOrDefault(n => string.Equals(n, parametro, StringComparison.OrdinalIgnoreCase));
            if (coluna == null) throw new ArgumentException("O parâmetro " + parametro + " não existe.", nameof(parametro));
            return coluna;
        }
    }
}
