using System;
using System.IO;
using Dal.GestocOnline.Data.Configuracoes.Classes;

namespace Dal.PortalOficinasV2
{
    /// <summary>
    /// The portal's Dal classes are built with no arguments: they take the Gestoc connection from the
    /// settings file under the web application's root.
    /// </summary>
    internal static class Ligacao
    {
        public static string Gestoc()
        {
            return new Configuracoes_Dal().DevolveRegistoUnico(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuracoes", "Online", "Configuracoes.xml"), "Global_ConnectionGestoc").Valor;
        }
    }
}
