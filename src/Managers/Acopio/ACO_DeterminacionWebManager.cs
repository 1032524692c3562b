/*
 * Moves determination, folio and payment data between the portal MySQL database and the two SQL
 * Server databases, reading rows on one side and writing them on the other through plain SQL,
 * stored procedures and the shared DatabaseHelper and MySqlDbHelper calls. Reads return
 * DataTables, lists or single values, while most writes leave their outcome in Success and
 * Message. ApproveDetermination(Determination, ...) is the main chain: it sets the status, then
 * refreshes each cutting folio's Lotes row and yields through UpdateLotesTable, then copies
 * discounts and bonuses to MySQL, and then recalculates each lot's amounts. The payment region
 * approves or rejects payment files in both databases and marks balances paid or restored by XML
 * id. The only shared state is the three connection strings and the Success and Message pair, so
 * concurrent calls on one instance overwrite each other's outcome.
 */
using Logic.Helpers;
using Logic.Managers.Gathering;
using Logic.Models;
using Logic.Models.Acopio;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.Json;

namespace Logic.Managers.Acopio
{
    /// <summary>
    /// Data access for the determination review flow, working against three databases: the web
    /// portal MySQL database (AEWebConnection), and two SQL Server databases (ObvoDexConnection
    /// and RenveMexConnection). Most instance methods report their outcome through Success and
    /// Message instead of throwing. Each call overwrites both values, so read them right after the
    /// call you care about.
    /// </summary>
    public class ACO_DeterminacionWebManager
    {
        /// <summary>
        /// Read once, when the type is first used. A missing connection-string entry makes ToString
        /// throw inside the static initializer, so every later use of the class then fails with
        /// TypeInitializationException. This one is the portal MySQL database, and the next two are
        /// SQL Server databases.
        /// </summary>
        private static readonly string _HostingConnectionString = ConfigurationManager.ConnectionStrings["AEWebConnection"].ToString();
        private static readonly string _ObvoDexConnectionString = ConfigurationManager.ConnectionStrings["ObvoDexConnection"].ToString();
        private static readonly string _RenveMexConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }


        /// <summary>
        /// Get a list of "Ordenes de Tramites", filtered
        /// </summary>
        /// <param name="dateInit">Start date range</param>
        /// <param name="dateEnd">End date range</param>
        /// <param name="search">is a Name or Folio search filter</param>
        /// <param name="approved">To get list of approved Tramites or not approved</param>
        /// <returns>DataTable</returns>
        public DataTable GetOrdenTramite(DateTime dateInit, DateTime dateEnd, string search = "", bool approved = false)
        {
            // Pending folios have status 10 and approved ones have 1 or 11. The CASE columns below
            // use the same codes, so every row this filter lets through reads 'Pendiente' or
            // 'Aprobado', with IsAprobado 0 or 1. ApproveFolio is what moves a folio to 1.
            var strStatus = approved ? "(tra.Estatus = 1 OR tra.Estatus = 11)" : "tra.Estatus = 10";
            // The dates are spliced into the SQL as text, not bound as parameters. In a .NET
            // custom format the '/' stands for the current culture's date separator, so the
            // literal text follows that culture.
            var strStartDate = dateInit.ToString("yyyy/MM/dd");
            var strEndDate = dateEnd.ToString("yyyy/MM/dd");

            DataTable dt = new DataTable();

            // The two LEFT JOINs together with LD.Id_Lote IS NULL keep only the rows that no
            // Lotes_Determinacion row matches. That includes folios with no Lotes row at all. The
            // search term matches anywhere in the user name or the folio, and the newest Fecha
            // comes first.
            string strQuery = $@"SELECT tra.Id_FolioTramite, usr.Nombre, tra.Id_Usuario, tra.Folio, tra.Fecha, usr.Telefono_Usuario,
                 CASE 
                     WHEN tra.Estatus  = 10 THEN 'Pendiente'
                     WHEN tra.Estatus IN (11, 1) THEN 'Aprobado'
                 END AS Estatus,
                 CAST(
						        CASE 
						            WHEN tra.Estatus = 10 THEN 0
						            WHEN tra.Estatus = 1 OR tra.Estatus = 11 THEN 1
						        END AS SIGNED
						    ) AS IsAprobado
                 FROM Catalogo_Usuarios usr 
                 JOIN Orden_Tramite tra ON usr.Id_Usuario = tra.Id_Usuario 
                 LEFT JOIN Lotes L ON tra.Folio = L.FolioCorte 
                 left JOIN Lotes_Determinacion LD ON L.Id_Lote = LD.Id_Lote
                 WHERE {strStatus}  AND  LD.Id_Lote IS NULL and
                 (usr.Nombre LIKE CONCAT('%', @search, '%') OR tra.Folio LIKE CONCAT('%', @search, '%'))  AND
                 (tra.Fecha  BETWEEN '{strStartDate}' AND '{strEndDate}')
                 ORDER BY tra.Fecha DESC";


            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                using (MySqlCommand cmd = new MySqlCommand(strQuery, connection))
                {
                    // A null search becomes an empty string, and CONCAT('%', '', '%') is '%'. So
                    // an empty or null search matches every row whose name or folio is not null.
                    cmd.Parameters.AddWithValue("@search", search ?? "");
                    using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        // Open and Fill failures are only written to the console. The caller gets
                        // the table as filled so far, which is empty when the failure came before
                        // any row, so it cannot tell an error from no matches.
                        try
                        {
                            connection.Open();
                            da.Fill(dt);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Error: " + e.Message);
                        }
                    }
                }
            }

            return dt;
        }


        /// <summary>
        /// Inserts a file entry to the SQL Server database.
        /// </summary>
        /// <param name="nombreArchivo">The name of the file to insert.</param>
        /// <param name="xmlID">The ID of the associated XML document.</param>
        /// <param name="idUsuario">The ID of the user who is inserting the file.</param>
        /// <returns>True if the file was inserted successfully, false otherwise.</returns>
        public bool InsertFileExtra(string nombreArchivo, int xmlID, int?  idUsuario, string extensionArchivo)
        {
            // Runs FIN_InsertFile on the RenveMex database through DatabaseHelper and returns its
            // boolean unchanged. Success and Message are not touched.
            string procedureName = "FIN_InsertFile";
            var parameters = new SqlParameter[]{
                new SqlParameter("@userid", idUsuario),
                new SqlParameter("@filename", nombreArchivo),
                new SqlParameter("@xml_id", xmlID),
                new SqlParameter("@extensionFile", extensionArchivo),
            };
            bool isOkey = Helpers.DatabaseHelper.SqlExecuteNonQuery(procedureName, parameters, _RenveMexConnectionString, "proc");
            return isOkey;
        }

        /// <summary>
        /// Retrieves the price per kilogram of a lot from the database.
        /// </summary>
        /// <param name="lote">The lote number for which to retrieve the price per kilogram.</param>
        /// <returns>The price per kilogram of the specified lot.</returns>
        public double GetPrecioXKiloLote(int lote)
        {
            // Stays 0 when the lot has no Costo_Mensual_General row. When there are several rows,
            // the loop keeps the price of the last one read.
            double precio = 0;
            string query = "select Precio from Costo_Mensual_General where Id_Palletizado = @lote";

            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                // Open and ExecuteReader sit outside the try, so a connection or query failure
                // reaches the caller. Only errors while reading rows are caught.
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(query, connection))
                {
                    cmd.Parameters.AddWithValue("@lote", lote);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                precio = Convert.ToDouble(reader["Precio"].ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }

                connection.Close();
            }

            return precio;
        }

        /// <summary>
        /// Retrieves the corridas associated with the specified folio from the Orden_Corte and Corrida tables in the database.
        /// </summary>
        /// <param name="folioCorte">The folio of the corridas to retrieve.</param>
        /// <returns>The DataTable containing the retrieved corridas.</returns>
        public DataTable GetCorridasByFolio(int folioCorte)
        {
            DataTable dt = new DataTable();
            // Gives one row per Corrida whose NoOrden_Corrida matches the folio's No_Orden, so a
            // folio with three runs gives three rows that repeat the order columns. The folio is
            // an int, so only digits reach the SQL text. No errors are caught.
            string strQuery = $"select oc.FolioCorte, oc.Fecha_Corte, oc.Nombre_Productor, oc.Nombre_Huerto, oc.Registro_Huerto,cor.Id_Palletizado, cor.Fecha_Lote_Corrida from Orden_Corte oc inner join Corrida cor on oc.No_Orden = cor.NoOrden_Corrida where oc.FolioCorte = {folioCorte}";

            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(strQuery, connection))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                }
            }

            return dt;
        }


        /// <summary>
        /// Retrieves the path of the tickets associated with a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>The path of the tickets.</returns>
        public DataTable GetRutasTickets(int idDeterminacion)
        {
            DataTable dt = new DataTable();
            string query = "";
            string idfolios = "";

            try
            {
                query = $"SELECT LD.Id_FolioTramite FROM Orden_Tramite OT JOIN Lotes_Determinacion LD ON OT.Id_FolioTramite = LD.Id_FolioTramite JOIN Determinacion D ON LD.Id_Determinacion = D.Id_Determinacion WHERE D.Id_Determinacion = {idDeterminacion}";
                // Reads the folios linked to the determination through Lotes_Determinacion. A
                // failure here, including a column that Field<int> cannot read as int, sets
                // Message and Success and returns null instead of a table.
                dt = MySqlDbHelper.SqlExecuteQuery(query);

                // Convert the DataTable rows to a comma-separated list of integers
                idfolios = string.Join(",", dt.AsEnumerable().Select(row => row.Field<int>("Id_FolioTramite")));
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
                return null;
            }

            // This second query runs against ObvoDex, not against the MySQL database used above.
            query = $"SELECT nombre_archivo AS 'Nombre Archivo', ruta_archivo AS 'Ruta Archivo' \r\n" +
                $"               FROM Archivos \r\n" +
                $"               WHERE Id_FolioTramite IN ({idfolios});";

            // With folios 12 and 15 the filter reads IN (12,15). Errors from this second query are
            // not caught here, and Success keeps its earlier value when it succeeds.
            DataTable dtTemp = DatabaseHelper.SqlExecuteQuery(query, null, _ObvoDexConnectionString, "text");

            return dtTemp;
        }


        public string GetRutaArchivoFolio(int idArchivo)
        {
            string ruta = "";
            string nameFile = "";
            // idArchivo is compared with Id_FolioTramite, so the argument is a folio id. With
            // several matching files, only the last row's path and name are kept.
            string query = "SELECT ruta_archivo, nombre_archivo FROM Archivos WHERE Id_FolioTramite = @idArchivo";

            using (SqlConnection connection = new SqlConnection(_ObvoDexConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(query, connection))
                {
                    cmd.Parameters.AddWithValue("@idArchivo", idArchivo);
                    using (SqlDataReader reader = cmd.ExecuteReader()) 
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                // Every 'sistema/' in the stored path is removed before the parts
                                // are joined, so 'sistema/docs/a' and 'x.pdf' give 'docs/a\x.pdf'.
                                // With no matching row both parts stay empty and the result is a
                                // lone backslash.
                                ruta = reader["ruta_archivo"].ToString().Replace("sistema/","");
                                nameFile = reader["nombre_archivo"].ToString();
                            }
                            ruta = ruta + @"\" +  nameFile;
                        }
                        catch (Exception ex) 
                        {
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                
                connection.Close();
            }

            return ruta;
        }

        /// <summary>
        /// Copies the yield rows that the RendimientosPorLote procedure returns for one lot from
        /// the RenveMex database into the portal RendimientoLote table, one upsert per row.
        /// UpdateLotesTable calls it after each lot refresh.
        /// </summary>
        public void InsertRendimientoLote(int lote)
        {
            string calibre = "";
            string clase = "";
            double kilos = 0;
            double rendimiento = 0;
            double precio = 0;
            try
            {
                string procedureName = "RendimientosPorLote";
                var parameters = new SqlParameter[] {
                    new SqlParameter("@idLote", lote),
                };

                DataTable dt = DatabaseHelper.SqlExecuteQuery(procedureName, parameters, _RenveMexConnectionString, "proc");

                foreach (DataRow dr in dt.Rows)
                {
                    calibre = dr["Calibre"].ToString();
                    clase = dr["Clase"].ToString();
                    kilos = Convert.ToDouble(dr["Kilos"]);
                    rendimiento = Convert.ToDouble(dr["Rendimiento"]);
                    precio = Convert.ToDouble(dr["Precio"]);

                    // ON DUPLICATE KEY UPDATE means that when a row with the same unique key
                    // already exists, a rerun overwrites its Kilos, Rendimiento and Precio instead
                    // of adding a row.
                    procedureName = "INSERT INTO RendimientoLote (Id_lote, Calibre, Clase, Kilos, Rendimiento, Precio)VALUES (@lote, @calibre, @clase, @kilos, @rend, @precio) " +
                        "ON DUPLICATE KEY UPDATE Kilos = @kilos,   Rendimiento = @rend, Precio = @precio;";

                    MySqlParameter[] _parameters = new MySqlParameter[] {
                        new MySqlParameter("@lote", lote),
                        new MySqlParameter("@calibre", calibre),
                        new MySqlParameter("@clase", clase),
                        new MySqlParameter("@kilos", kilos),
                        new MySqlParameter("@rend", rendimiento),
                        new MySqlParameter("@precio", precio)
                    };

                    // Success ends as the outcome of the last row's write, so a later success
                    // hides an earlier failed row. With no rows it keeps whatever value it had.
                    // The catch sets only Message, so Success stays as the last completed write
                    // set it.
                    Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, _parameters);
                }

            }
            catch (Exception e)
            {
                Message = e.Message;
            }
        }

        /// <summary>
        /// Writes the bonus to the RenveMex cost row first, and to the portal Lotes row only if
        /// that write succeeded. The local Success hides the property, so the instance Success and
        /// Message are not changed.
        /// </summary>
        public bool UpdateBonificaciones(int lote, double monto)
        {
            var query = $"update Costo_Mensual_General set Bonificacion = {monto} where Id_Palletizado = {lote}";
            bool Success = DatabaseHelper.SqlExecuteNonQuery(query, null, _RenveMexConnectionString, "text");
            if (Success)
            {
                query = $"UPDATE Lotes SET Bonificacion = {monto} WHERE Id_Lote = {lote}";
                Success = MySqlDbHelper.SqlExecuteNonQuery(query, null);
            }
            return Success;
        }

        public bool DeleteOrdenTramite(int idfolioTramite)
        {
            try
            {
                // Removes only the portal Orden_Tramite row. Nothing here touches Lotes or the SQL
                // Server rows for that folio.
                string procedureName = "DELETE from Orden_Tramite WHERE Id_FolioTramite = @idFolio";
                MySqlParameter[] parameters = new MySqlParameter[] {
                    new MySqlParameter("@idFolio", idfolioTramite)
                };
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }

            return Success;
        }


        /// <summary>
        /// Updates the Lotes table with the provided parameters.
        /// </summary>
        /// <param name="folioCorte">The folio of the lot.</param>
        /// <returns>The ID of the lot affected by the update.</returns>
        public int UpdateLotesTable(int folioCorte)
        {
            // Builds or refreshes the portal Lotes row for one cutting folio, using
            // spaco_GetInfFolioCorte, and then copies the lot's yields. Returns the lot id, or 0
            // when no row was read or a row could not be read.
            string fol = folioCorte.ToString();
            int lot = 0;
            string lugarOrigen = "";
            string fecha = "";
            string registro = "";
            string productor = "";
            int nCamiones = 0;
            double precio = 0;
            double TotbruImp = 0;
            double TotNetImp = 0;
            double saldo = 0;
            double totalKilosPagar2 = 0;
            DateTime FechaCorte;
            // Weights accumulate across every row that is read, while the other values come from
            // the last row only.
            List<int> pesadas = new List<int>();

            try
            {
                string procedureName = "spaco_GetInfFolioCorte";
                var parameters = new SqlParameter[]
                {
                    new SqlParameter("@FolioCorte", fol),
                };
                // The folio is sent as text to spaco_GetInfFolioCorte on the RenveMex database.
                // Each row has one 'Pesada n' column per truck, numbered from 1 up to '#Camiones'.
                DataTable dt = DatabaseHelper.SqlExecuteQuery(procedureName, parameters, _RenveMexConnectionString, "proc");
                foreach (DataRow row in dt.Rows)
                {

                    lot = Convert.ToInt32(row["LOTE"]);
                    lugarOrigen = row["Nombre_Huerto"].ToString();
                    FechaCorte = Convert.ToDateTime(row["Fecha_Corte"]);
                    fecha = FechaCorte.ToString("yyyy-MM-dd");
                    registro = row["Registro_Huerto"].ToString();
                    productor = row["Nombre_Productor"].ToString();

                    nCamiones = Convert.ToInt32(row["#Camiones"]);

                    for (int i = 1; i <= nCamiones; i++)
                    {
                        string pes = Convert.ToString(row[$"Pesada {i}"]);

                        // The weight text is parsed with the current culture and truncated toward
                        // zero by the int cast. So '1234.9' becomes 1234 under a culture that uses
                        // '.' as its decimal separator. A missing or empty column throws, and the
                        // catch below returns 0.
                        decimal n = decimal.Parse(pes);
                        int nInt = (int)n;

                        pesadas.Add(nInt);
                    }

                    precio = Convert.ToDouble(row["PrecioPorKilo"]);
                    TotbruImp = Convert.ToDouble(row["TotalPagarImporteMX"]);

                    // When TotalPagar is NULL, the gross amount is used as the net total. Either
                    // way the pending balance starts equal to the net total, so a gross of 5000
                    // with a NULL TotalPagar gives 5000 for both.
                    if (row["TotalPagar"] != DBNull.Value)
                    {
                        TotNetImp = Convert.ToDouble(row["TotalPagar"]);
                        saldo = TotNetImp;
                    }
                    else
                    {
                        TotNetImp = TotbruImp;
                        saldo = TotNetImp;
                    }

                    totalKilosPagar2 = Convert.ToDouble(row["TotalKilosPagar"].ToString());
                }

            }
            catch (Exception e)
            {
                // The error is recorded, and the lot is left as it was rather than written with
                // the values read before the failure.
                Message = e.Message;
                Success = false;
                return 0;
            }

            // Construir dinámicamente los parámetros de pesadas
            string placeholders = "@P1";
            // With nCamiones = 3 the three strings become '@P1,@P2,@P3', 'Pesada1 = @P1,Pesada2 =
            // @P2,Pesada3 = @P3' and 'Pesada1,Pesada2,Pesada3'. Pesada1 is always included, so
            // Lotes needs a PesadaN column for every truck count the procedure can return.
            string staticValues = "Pesada1 = @P1";
            string standarValues = "Pesada1";

            for (int i = 2; i <= nCamiones; i++)
            {
                placeholders += $",@P{i}";
                staticValues += $",Pesada{i} = @P{i}";
                standarValues += $",Pesada{i}";
            }

            try
            {

                // When a row with the same key exists, every listed column is overwritten,
                // including SaldoPendiente, which is reset to the net total. Otherwise a new lot
                // row is inserted.
                string procedureName = $"INSERT INTO Lotes (Id_Lote, Nombre_Huerto, FolioCorte, Fecha_Corte, Registro_Huerto, Nombre_Productor, nCamiones, {standarValues}, PrecioPorKilo, TotalPagarImporteMX, TotalPagar, SaldoPendiente, TotalKilosPagar)" +
                    $"VALUES (@lote, @Huerto, @FolioCorte, @FechaCorte, @HUE, @Productor, @nCamiones, {placeholders}, @PrecioKilo, @TotalBruto, @TotalNeto, @SaldoPendiente, @TotalKilosPagar)" +
                    $"ON DUPLICATE KEY UPDATE Nombre_Huerto = @Huerto, FolioCorte = @FolioCorte, Fecha_Corte = @FechaCorte," +
                    $"Registro_Huerto = @HUE, Nombre_Productor = @Productor, nCamiones = @nCamiones, {staticValues}, PrecioPorKilo = @PrecioKilo, TotalPagarImporteMX = @TotalBruto, TotalPagar = @TotalNeto, SaldoPendiente = @SaldoPendiente,  TotalKilosPagar = @TotalKilosPagar";

                List<MySqlParameter> parameters1 = new List<MySqlParameter>();

                parameters1 = new List<MySqlParameter>
                {
                    new MySqlParameter("@lote", lot),
                    new MySqlParameter("@Huerto", lugarOrigen),
                    new MySqlParameter("@FolioCorte", fol),
                    new MySqlParameter("@FechaCorte", fecha),
                    new MySqlParameter("@HUE", registro),
                    new MySqlParameter("@Productor", productor),
                    new MySqlParameter("@nCamiones", nCamiones)
                };

                // Agregar los parámetros de pesadas dinámicamente
                for (int i = 1; i <= pesadas.Count; i++)
                {
                    // Parameter @Pi carries the i-th collected weight, so the order matches the
                    // Pesada columns named in the SQL.
                    string paramName = $"@P{i}";
                    parameters1.Add(new MySqlParameter(paramName, pesadas[i - 1]));
                }

                parameters1.AddRange(new List<MySqlParameter>
                {
                    new MySqlParameter("@PrecioKilo", precio),
                    new MySqlParameter("@TotalBruto", TotbruImp),
                    new MySqlParameter("@TotalNeto", TotNetImp),
                    new MySqlParameter("@SaldoPendiente", saldo),
                    new MySqlParameter("@TotalKilosPagar", totalKilosPagar2)
                });

                MySqlParameter[] _parameters = parameters1.ToArray();

                // Success and Message hold this upsert's outcome only until InsertRendimientoLote
                // runs next and may overwrite them.
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, _parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }

            // Yields are copied even when the upsert failed, because that catch does not return.
            // The lot id is returned either way.
            InsertRendimientoLote(lot);
            return lot;
        }


        /// <summary>
        /// ApproveDetermination calls this. For every lot linked to the determination in the portal
        /// database, it runs UpdateAmountsLote with option 1 through UpdateTotalesWeb. Nothing is
        /// caught here, so a failure stops at that lot and reaches the caller. Success ends as the
        /// last lot's outcome.
        /// </summary>
        public void ActualizarLotesImportesFinales(int idDet)
        {
            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                connection.Open();
                string query = "SELECT Id_Lote FROM Lotes_Determinacion WHERE id_Determinacion = @IdDeterminacion";

                using (MySqlCommand cmd = new MySqlCommand(query, connection))
                {
                    cmd.Parameters.AddWithValue("@IdDeterminacion", idDet);
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int lote = Convert.ToInt32(reader["Id_Lote"].ToString());

                            // Llamada al método UpdateTotalesWeb para actualizar los lotes
                            UpdateTotalesWeb(lote, 1);
                        }
                    }
                }
            }
        }

        public void ApproveFolio(int idFolio, int lote)
        {
            string strQuery;
            using (MySqlConnection connectionHosting = new MySqlConnection(_HostingConnectionString))
            {
                connectionHosting.Open();
                // Status '1' makes GetOrdenTramite report the folio as 'Aprobado', and
                // GetUnSyncFolios stops returning it. Success and Message are not set, and errors
                // propagate.
                strQuery = "UPDATE Orden_Tramite SET Estatus = '1' WHERE Id_FolioTramite = @IdFolio";

                MySqlCommand cmd = new MySqlCommand(strQuery, connectionHosting);
                cmd.Parameters.AddWithValue("@IdFolio", idFolio);
                cmd.ExecuteNonQuery();

                using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
                    connection.Open();
            }
        }


        #region region folios

        /// <summary>
        /// Retrieves a list of determinations based on the specified criteria.
        /// </summary>
        /// <param name="dateInit">The start date of the determination period.</param>
        /// <param name="dateEnd">The end date of the determination period.</param>
        /// <param name="search">The search string used to filter the determinations.</param>
        /// <param name="listEstatus">The status list used to filter the determinations.</param>
        /// <param name="revision1">Indicates whether to filter determinations for review stage 1.</param>
        /// <param name="revision2">Indicates whether to filter determinations for review stage 2.</param>
        /// <returns>The DataTable containing the determinations.</returns>
        public DataTable GetDeterminations(DateTime dateInit, DateTime dateEnd, string search = "", string listEstatus = "", bool revision1 = false, bool revision2 = false)
        {
            DataTable dt = new DataTable();
            var strStartDate = dateInit.ToString("yyyy/MM/dd");
            var strEndDate = dateEnd.ToString("yyyy/MM/dd");

            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                connection.Open();
                // Calls GetDeterminacionDetails with p_Estatus fixed at 0, so the status filter
                // comes only from the listEstatus string. The dates are formatted as in
                // GetOrdenTramite. Nothing is caught.
                MySqlCommand command = new MySqlCommand("GetDeterminacionDetails", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("p_search", search);
                command.Parameters.AddWithValue("p_StartDate", strStartDate);
                command.Parameters.AddWithValue("p_EndDate", strEndDate);
                command.Parameters.AddWithValue("p_Estatus", 0);
                command.Parameters.AddWithValue("p_estatusList", listEstatus);
                command.Parameters.AddWithValue("p_revision1", revision1);
                command.Parameters.AddWithValue("p_revision2", revision2);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    dt.Load(reader);
                }
                connection.Close();
            }
            return dt;
        }

        public string GetNameUser(int userid)
        {
            string name = "";

            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                // Reads AUT_User from the RenveMex database. An unknown id or any error gives an
                // empty string, and the error is only printed. With several rows the last name
                // wins.
                string query = $"SELECT Name  FROM AUT_User WHERE Id_User = {userid}";

                SqlCommand command = new SqlCommand(query, connection);
                try
                {
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        name = reader["Name"].ToString();
                    }
                    reader.Close();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
            return name;
        }

        /// <summary>
        /// Updates the determination status in the database.
        /// </summary>
        /// <param name="idDeterminacionWeb">The ID of the determination.</param>
        /// <param name="isSync">The new sync status of the determination.</param>
        public void UpdateDetermination(int idDeterminacionWeb, bool isSync = true)
        {
            try
            {
                // Only IsSync changes. Status and comments stay as they are.
                string procedureName = "UPDATE Determinacion SET IsSync = @isSync WHERE Id_Determinacion = @idDeterminacion";
                MySqlParameter[] parameters = new MySqlParameter[] {
                    new MySqlParameter("@idDeterminacion", idDeterminacionWeb),
                    new MySqlParameter("@isSync", isSync)
                };
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }
        }


        /// <summary>
        /// Updates the status of a determination to "paused" and adds a comment.
        /// </summary>
        /// <param name="idDeterminacionWeb">The ID of the determination.</param>
        /// <param name="comentario">The comment to add.</param>
        /// <returns>True if the determination was successfully paused and the comment was added; otherwise, false.</returns>
        public bool PausedDetermination(int idDeterminacionWeb, string comentario)
        {
            try
            {
                // Status 4 is written together with the comment, which replaces any earlier
                // Comentarios.
                string procedureName = "UPDATE Determinacion SET Estatus = @estatus, Comentarios = @comentarios WHERE Id_Determinacion = @idDeterminacion";
                MySqlParameter[] parameters = new MySqlParameter[] {
                    new MySqlParameter("@idDeterminacion", idDeterminacionWeb),
                    new MySqlParameter("@comentarios", comentario),
                    new MySqlParameter("@estatus", 4)
                };
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;

            }

            return Success;
        }


        /// <summary>
        /// Updates the status and comments of a determination.
        /// </summary>
        /// <param name="determination">The determination object.</param>
        /// <param name="approve">A boolean value indicating whether to approve or pause the determination.</param>
        /// <param name="msg">The comment or reason for the status update.</param>
        /// <remarks>
        /// If <paramref name="approve"/> is true, the determination status will be updated to '1'.
        /// If <paramref name="approve"/> is false, the determination status will be updated to '3'.
        /// The <paramref name="msg"/> parameter will be stored as comments for the determination.
        /// </remarks>
        public void ApproveDetermination(Determination determination, bool approve, string msg)
        {
            try
            {
                // Approval writes '1', but only to a row whose current Estatus is neither 2 nor
                // 12, so such a determination keeps its status. Rejection writes '3' with no such
                // guard. Both replace Comentarios with msg.
                string strEstatus = approve ? "1" : "3";
                string q = "";
                if (strEstatus.Equals("1"))
                    q = "UPDATE Determinacion SET Estatus = @estatus, Comentarios = @commentary WHERE Id_Determinacion = @idDeterminacion AND Estatus <> 2 AND Estatus <> 12";
                else
                    q = "UPDATE Determinacion SET Estatus = @estatus, Comentarios = @commentary WHERE Id_Determinacion = @idDeterminacion";

                MySqlParameter[] parameters = new MySqlParameter[]
                {
                    new MySqlParameter("@idDeterminacion", determination.Id_Determinacion),
                    new MySqlParameter("@commentary", msg),
                    new MySqlParameter("@estatus", strEstatus)
                };
                // The status outcome is not checked before the steps below. Lots, discounts and
                // bonuses are refreshed whether the update succeeded or matched no row, and also
                // when approve is false.
                Success = MySqlDbHelper.SqlExecuteNonQuery(q, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }


            // FoliosCorte must not be null, because Split would throw outside any try. Entries
            // that are not integers are skipped and surrounding spaces are allowed, so '101,
            // 102,abc' gives 101 and 102.
            string[] foliosCorte = determination.FoliosCorte.Split(',');
            List<int> foliosCorteList = new List<int>();

            foreach (string folio in foliosCorte)
            {
                int folioCorte;
                if (int.TryParse(folio, out folioCorte))
                {
                    foliosCorteList.Add(folioCorte);
                }
            }

            foreach (int folioCorte in foliosCorteList)
            {
                // Each folio refreshes its Lotes row and its yields. The returned lot id is not
                // used, and each call overwrites Success and Message.
                UpdateLotesTable(folioCorte);
            }

            // Each copy step has its own try, so a failure is recorded and the next step still
            // runs. The order is discounts, then bonuses, then the amount recalculation per lot,
            // so Success and Message end as the last step that set them.
            try
            {
                UpdateDescToWeb(determination.Id_Determinacion);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }

            try
            {
                UpdateBonosToWeb(determination.Id_Determinacion);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }
            try
            {
                ActualizarLotesImportesFinales(determination.Id_Determinacion);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }
        }

        public DataTable LoadDataComercial(List<int> LotesDeterminacion)
        {
            // The lots are sent as one comma-joined string, so [5, 8] becomes '5,8' and an empty
            // list becomes ''. Any error returns null without setting Message, so null means
            // failure and an empty table means no data.
            string loteIn = string.Join(",", LotesDeterminacion);
            try
            {
                DataTable dt = new DataTable();
                using (SqlConnection cnn = new SqlConnection(_RenveMexConnectionString))
                {
                    using (SqlCommand cmd = new SqlCommand("SPACO_GetInfComercial ", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ListaLotes", loteIn);
                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        cnn.Open();
                        adapter.Fill(dt);
                    }
                }

                return dt;
            }
            catch (Exception er)
            {
                return null;
            }
        }


        //Actualiza el costo_mensual_general
        public void UpdateTotalLote(int idLote, decimal totalKilos)
        {
            try
            {
                // The command carries no connection and is handed to DatabaseHelper as it is.
                // Success and Message come from that call.
                var command = new SqlCommand("sp_UpdateCostoGeneralTotal");
                command.CommandType = CommandType.StoredProcedure;
                // AddWithValue first stores SqlDbType.Int as the value, and .Value then replaces
                // it with idLote.
                command.Parameters.AddWithValue("@idLote", SqlDbType.Int).Value = idLote;
                var (dataTable, isDone, msg, id) = DatabaseHelper.SqlExecuteStoredProcedureQuery<Costo_General_Mensual>(command);

                Success = isDone;
                Message = msg;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }

            // Runs whatever the procedure's result was. totalKilos is converted to double, and the
            // outcome of this portal write is not kept.
            UpdateTotalKilosPagar(idLote, (double)totalKilos);
        }

        /// <summary>
        /// Inserts all descuentos of a determination into database
        /// </summary>
        public void UpdateDescToWeb(int idDeterminacion)
        {
            // Reads the determination's discounts from the RenveMex database. This read is outside
            // the try, so its errors go to the caller; in ApproveDetermination that is its own
            // catch.
            DataTable descuentos = GetDescByDetermination(idDeterminacion);
            int iddesctopro = 0;
            int idcatajuste = 0;
            double descuentomonto = 0;
            int idpaletizado = 0;
            if (descuentos != null)
            {
                try
                {
                    foreach (DataRow row in descuentos.Rows)
                    {
                        iddesctopro = Convert.ToInt32(row["Id_DesctoProductor"]);
                        descuentomonto = Convert.ToDouble(row["DescuentoMonto"]);
                        idcatajuste = Convert.ToInt32(row["IdCatalogoAjuste"]);
                        idpaletizado = Convert.ToInt32(row["Id_Paletizado"]);

                        // Reuses the RenveMex Id_DesctoProductor as the portal key, so running
                        // again for the same determination updates the copied rows instead of
                        // duplicating them. Rows deleted in RenveMex are not removed from the
                        // portal table here.
                        var strQuery = "INSERT INTO Costos_DescProductor(Id_DesctoProductor, Id_Paletizado, IdCatalogoAjuste, DescuentoMonto, Id_Determinacion)" +
                            "VALUES(@id_desc, @lote, @idCat, @desc, @id_det) " +
                            "ON DUPLICATE KEY UPDATE Id_Paletizado = VALUES(Id_Paletizado),   IdCatalogoAjuste = VALUES(IdCatalogoAjuste), DescuentoMonto = VALUES(DescuentoMonto)," +
                            "Id_Determinacion = VALUES(Id_Determinacion);";

                        MySqlParameter[] parameters = new MySqlParameter[]{
                            new MySqlParameter("@id_desc", iddesctopro),
                            new MySqlParameter("@lote", idpaletizado),
                            new MySqlParameter("@idCat", idcatajuste),
                            new MySqlParameter("@desc", descuentomonto),
                            new MySqlParameter("@id_det", idDeterminacion)
                        };

                        // Success reflects only the last row. A row that throws lands in the
                        // catch, and the rows after it are not copied.
                        Success = MySqlDbHelper.SqlExecuteNonQuery(strQuery, parameters);
                    }
                }
                catch (Exception e)
                {
                    Message = e.Message;
                    Success = false;
                }
            }
        }


        //Actualiza los totales en Hosting - Lotes
        public void UpdateTotalesWeb(int lote, int opc)
        {
            // Runs UpdateAmountsLote on the portal database for one lot.
            // ActualizarLotesImportesFinales passes opc 1. Exceptions are not caught here.
            string strQuery = @"CALL UpdateAmountsLote(@lote, @opc)";

            MySqlParameter[] parameters = new MySqlParameter[]
            {
                    new MySqlParameter("@lote", lote),
                    new MySqlParameter("@opc", opc)
            };

            Success = MySqlDbHelper.SqlExecuteNonQuery(strQuery, parameters);

        }

        /// <summary>
        /// Inserts all bonificaciones of a determination into database
        /// </summary>
        /// <param name="idDeterminacion">The id of the determination</param>
        public void UpdateBonosToWeb(int idDeterminacion)
        {
            // Follows the same flow as UpdateDescToWeb, but the insert has no ON DUPLICATE KEY
            // clause. Copying a bonus whose Id_BonificacionesLote already exists in the portal
            // table therefore depends on that table's keys, and a row that throws stops the loop.
            DataTable bonos = GetBonusByDetermination(idDeterminacion);
            int idBono = 0;
            int idCatBonificacion = 0;
            double importe = 0;
            decimal kilos = 0;
            int idpaletizado = 0;
            if (bonos != null)
            {
                try
                {
                    foreach (DataRow row in bonos.Rows)
                    {
                        idBono = Convert.ToInt32(row["Id_BonificacionesLote"]);
                        idpaletizado = Convert.ToInt32(row["Id_Paletizado"]);
                        idCatBonificacion = Convert.ToInt32(row["IdCatalogoBonificacion"]);
                        importe = Convert.ToDouble(row["Importe"]);
                        // A NULL Cant_Kilos is copied as 0. The other columns have no NULL
                        // handling, and a NULL in them makes Convert throw.
                        kilos = row["Cant_Kilos"] == DBNull.Value ? 0 : Convert.ToDecimal(row["Cant_Kilos"]);

                        var strQuery = "INSERT INTO ACO_BonificacionesLote(Id_BonificacionesLote, Id_Paletizado, IdCatalogoBonificacion, Cant_Kilos, Importe, Id_Determinacion)" +
                            "VALUES(@id_bono,@lote,@idCat,@kilos, @importe, @id_det)";

                        MySqlParameter[] parameters = new MySqlParameter[]{
                            new MySqlParameter("@id_bono", idBono),
                            new MySqlParameter("@lote", idpaletizado),
                            new MySqlParameter("@idCat", idCatBonificacion),
                            new MySqlParameter("@kilos", kilos),
                            new MySqlParameter("@importe", importe),
                            new MySqlParameter("@id_det", idDeterminacion)
                        };
                        Success = MySqlDbHelper.SqlExecuteNonQuery(strQuery, parameters);
                    }
                }
                catch (Exception e)
                {
                    Message = e.Message;
                    Success = false;
                }
            }
        }


        /// <summary>
        /// Retrieves a DataTable containing the discounts associated with a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>A DataTable containing the discounts associated with the determination.</returns>
        public DataTable GetDescByDetermination(int idDeterminacion)
        {
            DataTable dt = new DataTable();

            // Every column is returned. UpdateDescToWeb needs at least Id_DesctoProductor,
            // DescuentoMonto, IdCatalogoAjuste and Id_Paletizado. Errors propagate, so this never
            // returns null.
            string strQuery = $"select * from Costos_DescProductor CD where Id_Determinacion = {idDeterminacion}";
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(strQuery, connection))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                }
            }

            return dt;
        }


        /// <summary>
        /// Retrieves a DataTable containing the bonuses associated with a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>A DataTable containing the bonuses associated with the determination.</returns>
        public DataTable GetBonusByDetermination(int idDeterminacion)
        {
            DataTable dt = new DataTable();

            // UpdateBonosToWeb reads Id_BonificacionesLote, Id_Paletizado, IdCatalogoBonificacion,
            // Importe and Cant_Kilos from this table. Errors propagate to the caller.
            string strQuery = $"select * from ACO_BonificacionesLote where Id_Determinacion = {idDeterminacion}";
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(strQuery, connection))
                {
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                }
            }

            return dt;
        }


        /// <summary>
        /// Retrieves a DataTable containing the unsynced folios.
        /// </summary>
        /// <returns>A DataTable containing the unsynced folios.</returns>
        public DataTable GetUnSyncFolios()
        {
            try
            {
                // Status 10 is the 'Pendiente' code of GetOrdenTramite. Unlike that query, this
                // one returns pending folios whether or not their lot already belongs to a
                // determination.
                string strQuery = $"SELECT  * FROM Orden_Tramite WHERE Estatus = 10";
                DataTable dt = MySqlDbHelper.SqlExecuteQuery(strQuery);
                return dt;
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
                return null;
            }
        }


        /// <summary>
        /// Retrieves a DataTable containing the beneficiaries of a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>A DataTable containing the beneficiaries of the determination.</returns>
        public DataTable GetBeneficiarios(int idDeterminacion)
        {
            try
            {
                // Errors set Message and Success and return null.
                string strQuery = $"SELECT  Id_Beneficiario, Nombre_Beneficiario, Id_Usuario, Id_Determinacion, Xml_Id, TotalFacturado FROM Catalogo_Beneficiarios WHERE Id_Determinacion = {idDeterminacion}";
                DataTable dt = MySqlDbHelper.SqlExecuteQuery(strQuery);
                return dt;
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
                return null;
            }
        }


        /// <summary>
        /// Retrieves data from the database regarding the specified lote and description.
        /// </summary>
        /// <param name="lote">The lote to retrieve data for.</param>
        /// <param name="descripcion">The description for which to retrieve data.</param>
        /// <returns>A DataTable containing the retrieved data.</returns>
        public static DataTable GetDataKgsLote(int lote, string descripcion)
        {
            try
            {
                DataTable dt = new DataTable();
                // The method is static, so a failure cannot reach Success or Message and returns
                // null instead. The lot and the bonus name go to ACO_GetDataKgLote as typed int
                // and varchar parameters.
                string cnnStr = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection cnn = new SqlConnection(cnnStr))
                {
                    using (SqlCommand cmd = new SqlCommand("ACO_GetDataKgLote", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@idLote", SqlDbType.Int).Value = lote;
                        cmd.Parameters.Add("@nombreBoni", SqlDbType.VarChar).Value = descripcion;

                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        cnn.Open();
                        adapter.Fill(dt);
                    }
                }

                return dt;
            }
            catch (Exception er)
            {
                return null;
            }
        }


        /// <summary>
        /// Retrieves the IDs of the determinacions and beneficiaries associated with the provided xml_id.
        /// </summary>
        /// <param name="xml_id">The xml_id to search for.</param>
        /// <returns>A list containing the determinacion ID and beneficiary ID.</returns>
        public static List<int> GetIdDeterminacionBeneficiario(int xml_id)
        {
            List<int> vals = new List<int>();
            using (MySqlConnection conn = new MySqlConnection(_HostingConnectionString))
            {
                try
                {
                    conn.Open();

                    string query = $"SELECT Id_Determinacion, Id_beneficiario " +
                                    $" FROM Catalogo_Beneficiarios WHERE Xml_Id = {xml_id}";

                    using (MySqlCommand command = new MySqlCommand(query, conn))
                    {
                        using (MySqlDataReader reader = command.ExecuteReader())
                        {
                            // Only the first matching beneficiary is read. The list holds
                            // [Id_Determinacion, Id_beneficiario] on success, and it is empty when
                            // no row matches or when opening or the query fails.
                            if (reader.Read())
                            {
                                vals.Add(reader.GetInt32("Id_Determinacion"));
                                // A NULL beneficiary column makes GetInt32 throw after the first
                                // value was added, which leaves a list of one item. So only a
                                // Count of 2 is a complete result.
                                vals.Add(reader.GetInt32("Id_beneficiario"));
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error: " + e.Message);
                }
            }

            return vals;
        }


        /// <summary>
        /// Retrieves the archivos associated with a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>A DataTable containing the archivos associated with the determination.</returns>
        public DataTable GetArchivosDeterminacion(int idDeterminacion, int? idBeneficiario = null)
        {
            try
            {
                DataTable dt = new DataTable();
                string cnnStr = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection cnn = new SqlConnection(cnnStr))
                {
                    using (SqlCommand cmd = new SqlCommand("FIN_GetDeterminacionArchivos", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@Id_Determinacion", SqlDbType.Int).Value = idDeterminacion;
                        // A null idBeneficiario is assigned as a plain null Value, not
                        // DBNull.Value. Errors set Message and Success and return null.
                        cmd.Parameters.Add("@IdBeneficiario", SqlDbType.Int).Value = idBeneficiario;

                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        cnn.Open();
                        adapter.Fill(dt);
                    }
                }

                return dt;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }


        /// <summary>
        /// Retrieves the ID_Lote associated with a determination.
        /// </summary>
        /// <param name="idDeterminacion">The ID of the determination.</param>
        /// <returns>A string representation of the ID_Lote associated with the determination.</returns>
        public string GetLotesInDeterminacion(int idDeterminacion)
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
                {
                    connection.Open();
                    string q = $"SELECT  Id_Lote " +
                               $"FROM Lotes_Determinacion WHERE Id_Determinacion = {idDeterminacion}";

                    using (MySqlCommand cmd = new MySqlCommand(q, connection))
                    {
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            List<string> lotesDeterminacion = new List<string>();
                            while (reader.Read())
                            {
                                lotesDeterminacion.Add(reader["Id_Lote"].ToString());
                            }

                            // Returns the lot ids as one comma-joined string, so lots 3 and 7 give
                            // '3,7' and no lots give ''. Null means an error was recorded in
                            // Message. GetLotesInDetermination returns the same ids as a list.
                            return String.Join(",", lotesDeterminacion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
                return null;
            }
        }

        public static bool LoteBelongsToDetermination(int idDeterminacion, int lote)
        {
            int count = 0;
            try
            {
                using (MySqlConnection _connection = new MySqlConnection(_HostingConnectionString))
                {
                    _connection.Open();
                    string query = "SELECT COUNT(*) FROM Lotes_Determinacion WHERE Id_Determinacion = @idDet AND Id_Lote = @lote";
                    using (MySqlCommand _command = new MySqlCommand(query, _connection))
                    {
                        _command.Parameters.AddWithValue("@idDet", idDeterminacion);
                        _command.Parameters.AddWithValue("@lote", lote);
                        using (MySqlDataReader _reader = _command.ExecuteReader())
                        {
                            while (_reader.Read())
                            {
                                count = _reader.GetInt32(0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { }

            // Any error is swallowed and reads as false, the same answer as a lot that is not
            // linked.
            return count > 0;
        }


        /// <summary>
        /// Inserts an ajuste of a determination into database
        /// </summary>
        /// <param name="idDeterminacion">ID de la determinación a la que se añadirá el ajuste</param>
        /// <param name="descripcion">Descripcion del ajuste CatalogoAjustes</param>
        /// <param name="descuento">monto del ajuste</param>
        /// <param name="lote">Lote en que se aplica el ajuste</param>
        /// <param name="comentario">Conentario del ajuste</param>
        /// <returns>Returns the new ajuste ID</returns>
        public static int AddAjusteDeterminacion(int idDeterminacion, string descripcion, double descuento, int lote, string comentario = "")
        {
            // The adjustment type is looked up by its catalog Nombre inside INSERT ... SELECT. An
            // unknown name inserts no row, and a name shared by several catalog rows inserts one
            // row per match, with SCOPE_IDENTITY giving the last new id. Only the RenveMex
            // database is written; UpdateDescToWeb copies the row to the portal later.
            string strQuery = "INSERT INTO Costos_DescProductor(Id_Paletizado, IdCatalogoAjuste, DescuentoMonto, Id_Determinacion, Comentario) " +
                              "SELECT @lote, IdCatalogoAjuste, @descuento, @idDeterminacion, @comentario " +
                              " FROM Costos_CatalogoAjustes WHERE Nombre = @descripcion; SELECT SCOPE_IDENTITY();";


            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@lote", lote),
                            new SqlParameter("@descuento", descuento),
                            new SqlParameter("@idDeterminacion", idDeterminacion),
                            new SqlParameter("@descripcion", descripcion), 
                            new SqlParameter("@comentario", comentario)

                        };
            int lastId = DatabaseHelper.SqlExecuteNonQueryWithId(strQuery, parameters, _RenveMexConnectionString);
            return lastId;
        }

        /// <summary>
        /// Inserts a bonificacion of a determination into database
        /// </summary>
        /// <param name="obj">La bonificación a añadir</param>
        /// <returns>Returns the new bonificacion ID</returns>
        public static int AddBonificacionDeterminacion(BonificacionLote obj)
        {
            // Uses the same lookup by Nombre as AddAjusteDeterminacion, here against
            // ACO_CatalogoBonificaciones. The bonus also stores Precio, and UpdateBonosToWeb
            // copies it to the portal later.
            string strQuery = "INSERT INTO ACO_BonificacionesLote (Id_Paletizado, IdCatalogoBonificacion, Cant_Kilos, Importe, Id_Determinacion, Precio) SELECT @lote, Id_Bonificacion, @kilos, @importe, @idDeterminacion, @Precio " +
                            " FROM ACO_CatalogoBonificaciones WHERE Nombre = @descripcion; SELECT SCOPE_IDENTITY();";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@lote", obj.Lote),
                            new SqlParameter("@kilos", obj.Cant_Kilos),
                            new SqlParameter("@importe", obj.Importe),
                            new SqlParameter("@idDeterminacion", obj.Id_Determinacion),
                            new SqlParameter("@Precio",  obj.Precio ),
                            new SqlParameter("@descripcion", obj.Descripcion)

                        };
            int lastId = DatabaseHelper.SqlExecuteNonQueryWithId(strQuery, parameters, _RenveMexConnectionString);
            return lastId;
        }


        /// <summary>
        /// Actualiza el importe de la incidencia
        /// </summary>
        /// <param name="obj">Objeto tipo AjusteLote</param>
        /// <returns></returns>
        public bool ActualizarImporteIncidencia(AjusteLote obj)
        {
            // Changes the amount in the RenveMex database only. The portal copy changes only when
            // UpdateDescToWeb runs again.
            string strQuery = "update Costos_DescProductor set DescuentoMonto = @importe where Id_DesctoProductor = @Id_Des";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@importe", obj.Importe),
                            new SqlParameter("@Id_Des", obj.Id_Descuento)
                        };
            bool isUpdate = DatabaseHelper.SqlExecuteNonQuery(strQuery, parameters, _RenveMexConnectionString);
            return isUpdate;
        }

        public static bool ActualizarBasuraLote(int lote, int monto, double totalKilos, int idDeterminacion)
        {
            // Sets the waste discount, total kilos and determination on the lot's cost row.
            // UpdateTotalPagarLote subtracts this DescBasura when it recomputes TotalPagar.
            string strQuery = "Update Costo_Mensual_General set DescBasura = @monto, TotalKilos = @totalKilos, Id_Determinacion = @IdDet where Id_Palletizado = @lote";
            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@lote", lote),
                            new SqlParameter("@monto", monto),
                            new SqlParameter("@totalKilos", totalKilos),
                            new SqlParameter("@IdDet", idDeterminacion),
                            
                        };
            bool isUpdate = DatabaseHelper.SqlExecuteNonQuery(strQuery, parameters, _RenveMexConnectionString);
            // Overwrites the first write's result, so the return value reflects only the portal
            // TotalKilosPagar update.
            isUpdate = UpdateTotalKilosPagar(lote, totalKilos);
            return isUpdate;
        }

        public static bool UpdateTotalKilosPagar(int lote, double totalKilosPagar)
        {
            // Touches only TotalKilosPagar on the portal Lotes row. ActualizarBasuraLote and
            // UpdateTotalLote use it.
            string strQuery = "Update Lotes Set TotalKilosPagar = @totalKilos where Id_Lote = @lote";

            MySqlParameter[] parameters = new MySqlParameter[]{
                            new MySqlParameter("@totalKilos", totalKilosPagar),
                            new MySqlParameter("@lote", lote)   
                        };
            bool isUpdate = MySqlDbHelper.SqlExecuteNonQuery(strQuery, parameters);
            return isUpdate;
        }

        /// <summary>
        /// Inserta un nuevo ajuste al catálogo de ajustes
        /// </summary>
        /// <param name="ajusteNuevo">El nombre del ajuste (nuevo)</param>
        /// <returns></returns>
        public bool AgregarAjusteCatalogo(string ajusteNuevo)
        {
            string strQuery = "insert into Costos_CatalogoAjustes(Nombre, IsFijo, IsAjusteByKilos)values (@nombre, 0,0); SELECT SCOPE_IDENTITY();";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@nombre", ajusteNuevo),
                        };
            // The entry is created in the RenveMex database first, and its identity is reused as
            // IdCatalogoAjuste in the portal catalog, so both databases share the id. This first
            // insert is outside the try, so its errors propagate, and the return value reflects
            // only the portal insert.
            int id = DatabaseHelper.SqlExecuteNonQueryWithId(strQuery, parameters, _RenveMexConnectionString);

            strQuery = "insert into Costos_CatalogoAjustes(IdCatalogoAjuste, Nombre, IsFijo, IsAjusteByKilos)values (@id_Desc, @nombre, 0,0)";

            bool isSaved;
            try
            {
                MySqlParameter[] _parameters = new MySqlParameter[]{
                            new MySqlParameter("@id_Desc", id),
                            new MySqlParameter("@nombre", ajusteNuevo),
                        };
                isSaved = MySqlDbHelper.SqlExecuteNonQuery(strQuery, _parameters);
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                isSaved = false;
            }
            return isSaved;
        }

        /// <summary>
        /// Elimina una incidencia
        /// </summary>
        /// <param name="obj">Objeto tipo AjusteLote</param>
        /// <returns></returns>
        public bool EliminarIncidencia(AjusteLote obj)
        {
            // Deletes from the RenveMex database only. The portal copy made by UpdateDescToWeb is
            // not removed here.
            string strQuery = "delete Costos_DescProductor where Id_DesctoProductor = @Id_Des";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@Id_Des", obj.Id_Descuento)
                        };
            bool isUpdate = DatabaseHelper.SqlExecuteNonQuery(strQuery, parameters, _RenveMexConnectionString);
            return isUpdate;
        }


        /// <summary>
        /// Elimina una bonificación
        /// </summary>
        /// <param name="obj">Objeto tipo BonificacionLote</param>
        /// <returns></returns>
        public bool EliminarBonus(BonificacionLote obj)
        {
            // Deletes from the RenveMex database only. The portal copy made by UpdateBonosToWeb is
            // not removed here.
            string strQuery = "delete from ACO_BonificacionesLote where Id_BonificacionesLote = @Id_Bon";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@Id_Bon", obj.Id_Bonificacion)
                        };
            bool isUpdate = DatabaseHelper.SqlExecuteNonQuery(strQuery, parameters, _RenveMexConnectionString);
            return isUpdate;
        }


        /// <summary>
        /// Retrieves the files of a group from the FIN_ArchExpediente table
        /// </summary>
        /// <param name="groupFileID">The file group ID</param>
        /// <returns>Returns a DataTable</returns>
        public DataTable GetArchivosExpediente(int groupFileID)
        {
            try
            {
                DataTable dt = new DataTable();
                string cnnStr = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection cnn = new SqlConnection(cnnStr))
                {
                    using (SqlCommand cmd = new SqlCommand("FIN_GetArchivosExpediente", cnn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Reads the files of one group through FIN_GetArchivosExpediente on the
                        // RenveMex database. Errors set Message and Success and return null.
                        cmd.Parameters.Add("@groupFileID", SqlDbType.Int).Value = groupFileID;

                        SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                        cnn.Open();
                        adapter.Fill(dt);
                    }
                }

                return dt;
            }
            catch (Exception er)
            {
                Message = er.Message;
                Success = false;
                return null;
            }
        }
        #endregion

        #region pagos
        public static List<int> GetLotesDeterminacion(int idBeneficiario)
        {
            var lista = new List<int>();
            try
            {
                using (MySqlConnection conn = new MySqlConnection(_HostingConnectionString))
                {
                    conn.Open();

                    // Reads the lots of every determination that the beneficiary is linked to in
                    // Catalogo_Beneficiarios.
                    string query = @"
                SELECT LD.Id_Lote  
                FROM Lotes_Determinacion LD 
                JOIN Catalogo_Beneficiarios CB ON LD.Id_Determinacion = CB.Id_Determinacion 
                WHERE CB.Id_beneficiario = @idBeneficiario";

                    using (MySqlCommand cmd = new MySqlCommand(query, conn))
                    {
                        cmd.Parameters.AddWithValue("@idBeneficiario", idBeneficiario);
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                lista.Add(reader.GetInt32(0));
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                // Any error returns an empty list, the same result as a beneficiary with no lots,
                // and nothing is recorded.
                return new List<int>();
            }

            return lista;
        }

        public static double UpdateTotalPagarLote(int lote)
        {
            // Recomputes the payable total in one statement as gross import minus waste discount
            // plus bonuses minus discounts. For example, 10000 - 500 + (300 - 200) = 9600, and
            // missing bonus or discount rows count as 0 through ISNULL. The cost table's column is
            // Id_Palletizado, while the other two tables use Id_Paletizado.
            string strQuery = @"
            UPDATE Costo_Mensual_General
            SET TotalPagar = TotalPagarImporteMX - DescBasura 
                + (
ISNULL((SELECT SUM(Importe) FROM ACO_BonificacionesLote WHERE Id_Paletizado = @IdPaletizado), 0) -
                    ISNULL((SELECT SUM(DescuentoMonto) FROM Costos_DescProductor WHERE Id_Paletizado = @IdPaletizado), 0) 
                )
            OUTPUT INSERTED.TotalPagar
            WHERE Id_Palletizado = @IdPaletizado";

            double importeLote = 0;

            try
            {
                using (SqlConnection _connection = new SqlConnection(_RenveMexConnectionString))
                {
                    using (SqlCommand _command = new SqlCommand(strQuery, _connection))
                    {
                        _command.Parameters.AddWithValue("@IdPaletizado", lote);

                        _connection.Open();
                        object result = _command.ExecuteScalar();

                        if(result != null)
                        {
                            importeLote = Convert.ToDouble(result);    
                        }    
                        else
                        {
                            importeLote = 0;
                        }
                    }
                }
            }
            catch (Exception ex) 
            {
                Console.WriteLine("Ocurrió un error: " + ex.Message);
            }

            return importeLote;
        }

        public static bool UpdateTotalesPagarLote(int lote, double importe, double totalKilos)
        {
            // Sets TotalPagar and totalKilos directly instead of recomputing them as
            // UpdateTotalPagarLote does.
            string strQuery = "UPDATE Costo_Mensual_General set TotalPagar = @importe, totalKilos = @kilos where Id_Palletizado = @lote";

            SqlParameter[] parameters = new SqlParameter[]{
                            new SqlParameter("@importe", importe),
                            new SqlParameter("@kilos", totalKilos),
                            new SqlParameter("@lote", lote)
                        };
            bool isUpdate = DatabaseHelper.SqlExecuteNonQuery(strQuery, parameters, _RenveMexConnectionString);
            return isUpdate;
        }


        /// <summary>
        /// Retrieves the ID_Lote associated with a determination.
        /// </summary>
        /// <param name="idDetermination">The ID of the determination.</param>
        /// <returns>A list of the ID_Lote associated with the determination.</returns>
        public List<int> GetLotesInDetermination(int idDetermination)
        {
            List<int> lotesDeterminacion = new List<int>();
            try
            {
                using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
                {
                    connection.Open();
                    // The list form of GetLotesInDeterminacion, with a bound parameter. Errors
                    // return an empty list and are not recorded in Message.
                    string q = @"SELECT  Id_Lote FROM Lotes_Determinacion WHERE Id_Determinacion = @idDeterminacion";

                    using (MySqlCommand cmd = new MySqlCommand(q, connection))
                    {
                        cmd.Parameters.AddWithValue("@idDeterminacion", idDetermination);
                        using (MySqlDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                lotesDeterminacion.Add(reader.GetInt32(0));
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                return new List<int>();
            }


            return lotesDeterminacion;
        }

        /// <summary>
        /// Retrieves the files folder of the beneficiary associated with an XML.
        /// </summary>
        /// <param name="xml_id">The ID of the XML.</param>
        /// <returns>The files folder of the beneficiary.</returns>
        public static string GetPathFileBeneficiary(int xml_id)
        {
            // The last matching row wins, and no row gives ''. A NULL CarpetaArchivos makes
            // GetString throw, and nothing here catches it. UpdateNameFile writes this column.
            string query = "SELECT CarpetaArchivos FROM Catalogo_Beneficiarios WHERE xml_Id = @xmlId";

            string path = "";

            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                connection.Open();
                using (MySqlCommand cmd = new MySqlCommand(query, connection))
                {

                    cmd.Parameters.AddWithValue("@xmlId", xml_id);

                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            path = reader.GetString(0);
                        }
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Indica si el comprobante del pago ya fue aprobado
        /// </summary>
        /// <param name="idArchivo">El id del archivo</param>
        public bool ArchivoYaAprobado(int idArchivo)
        {
            // Validacion 2 counts as approved here and in ApproveDetermination(int, int);
            // DisAppproveArchivoDeterminacion writes 3 to the portal copy. The value is read from
            // the ObvoDex database, and no row reads as 0, which gives false.
            string query = "SELECT Validacion FROM Archivos_Determinacion WHERE Id_Archivo = @idArchivo";
            int estatus = 0;
            using (SqlConnection connection = new SqlConnection(_ObvoDexConnectionString))
            {
                connection.Open();
                using (SqlCommand cmd = new SqlCommand(query, connection))
                {

                    cmd.Parameters.AddWithValue("@idArchivo", idArchivo);

                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                estatus = Convert.ToInt32(reader["Validacion"]);
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                connection.Close();
            }

            return estatus == 2;
        }

        public void UpdateNameFile(string ruta, int idBeneficiario)
        {
            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                connection.Open();
                // Sets the folder that GetPathFileBeneficiary reads back for the beneficiary's
                // XML. Errors propagate.
                MySqlCommand cmd = new MySqlCommand($"UPDATE Catalogo_Beneficiarios SET CarpetaArchivos = @ruta WHERE id_beneficiario = {idBeneficiario}", connection);
                cmd.Parameters.AddWithValue("ruta", ruta);
                cmd.ExecuteNonQuery();
                connection.Close();
            }
        }

        /// <summary>
        /// Aprueba el comprobante del pago
        /// </summary>
        /// <param name="idArchivo">El id del archivo</param>
        public void ApproveArchivoDocumentacion(int idArchivo, int idMysql, int idDeterminacion, int idBeneficiario, int? xmlId = null, int idUsuario = 0, string rutaCarpeta = "")
        {
            try
            {
                DataTable dt = new DataTable();
                using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
                {
                    connection.Open();
                    // The portal procedure runs first, using the portal file id idMysql. The table
                    // it returns is later sent as the structured @Lotes parameter, so its columns
                    // must match what ACO_ApproveArchivos expects. No step here reverses this
                    // approval if a later step fails.
                    MySqlCommand mysqlCommand = new MySqlCommand("ApproveArchivoDeterminacion", connection);
                    mysqlCommand.CommandType = CommandType.StoredProcedure;
                    mysqlCommand.Parameters.AddWithValue("IdArchivo", idMysql);
                    using (MySqlDataReader reader = mysqlCommand.ExecuteReader())
                    {
                        dt.Load(reader);
                    }
                    connection.Close();
                }

                int xmlIdBeneficiario = 0;
                int idUsr = 0;
                string telefono = "";
                string banco = "";
                string referencia = "";
                using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
                {
                    connection.Open();
                    // The LEFT JOIN lets a beneficiary without a user row still supply Xml_Id,
                    // bank and reference, with an empty phone and user id 0.
                    MySqlCommand cmd2 = new MySqlCommand("SELECT Xml_Id, B.Id_usuario, U.Telefono_Usuario, Banco, ReferenciaBancaria FROM Catalogo_Beneficiarios B LEFT JOIN Catalogo_Usuarios U ON U.Id_Usuario = B.Id_usuario WHERE Id_Determinacion = @idDeterminacion AND Id_Beneficiario = @idBeneficiario", connection);
                    cmd2.Parameters.AddWithValue("@idDeterminacion", idDeterminacion);
                    cmd2.Parameters.AddWithValue("@idBeneficiario", idBeneficiario);
                    using (MySqlDataReader readerMysql = cmd2.ExecuteReader())
                    {
                        // The last matching beneficiary row supplies the user, phone and bank
                        // data. With no row, or a null column, they stay 0 or "".
                        while (readerMysql.Read())
                        {
                            if (!readerMysql.IsDBNull(readerMysql.GetOrdinal("Xml_Id")))
                            {
                                xmlIdBeneficiario = readerMysql.GetInt32("Xml_Id");
                            }
                            // These as casts give 0 or '' for DBNull, and also for any value not
                            // boxed as exactly that type, such as a long user id.
                            idUsr = readerMysql["Id_usuario"] as int? ?? 0;
                            telefono = readerMysql["Telefono_Usuario"] as string ?? "";
                            banco = readerMysql["Banco"] as string ?? "";
                            referencia = readerMysql["ReferenciaBancaria"] as string ?? "";
                        }
                    }
                    connection.Close();
                }

                // An explicit xmlId wins. Otherwise the beneficiary's stored Xml_Id is used, which
                // is 0 when none was found.
                if (xmlId == null)
                    xmlId = xmlIdBeneficiario;

                // The command carries no connection and is handed to DatabaseHelper as it is. Each
                // AddWithValue first stores the SqlDbType enum as the value, and .Value then
                // replaces it.
                SqlCommand command = new SqlCommand("ACO_ApproveArchivos");
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@IdArchivo", SqlDbType.Int).Value = idArchivo;
                command.Parameters.AddWithValue("@Lotes", SqlDbType.Structured).Value = dt;
                command.Parameters.AddWithValue("@XmlId", SqlDbType.Int).Value = xmlId;
                command.Parameters.AddWithValue("@Banco", SqlDbType.NVarChar).Value = banco;
                command.Parameters.AddWithValue("@ReferenciaBancaria", SqlDbType.NVarChar).Value = referencia;
                command.Parameters.AddWithValue("@IdUserCreated", SqlDbType.NVarChar).Value = idUsuario;

                var (b, msg, id) = DatabaseHelper.SqlExecuteStoredProcedureNonQuery(command);
                Success = b;
                Message = msg;

                // A text message to the user's phone is queued only when the procedure succeeded
                // and returned a non-empty message, because that message is embedded in the text.
                // With no beneficiary row, the phone is '' and the user id is 0.
                if (Success && !string.IsNullOrEmpty(Message))
                {
                    //Añadir Notifiacion.
                    ACO_WebNotificationsManager notificationsManager = new ACO_WebNotificationsManager();
                    var notifyPago = new Notify_SmsPagoProductores
                    {
                        Id_Usuario = idUsr,
                        Message = $"Renvemex te saluda: {Message}. https://productores.example/",
                        Phone_Dest = telefono,
                        Status = 0,
                    };
                    notificationsManager.Insert(notifyPago);
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }


        public void ApproveDetermination(int idDeterminacion, int idBeneficiario)
        {
            //ask if at least 1 "archivo" is already approved
            string query = "SELECT COUNT(*) AS Approved FROM Archivos_Determinacion WHERE Id_Determinacion = @Id_Determinacion AND Validacion = @Validacion AND Id_Beneficiario = @IdBeneficiario LIMIT 1";
            // LIMIT 1 does not cap the COUNT, which always returns a single row counting this
            // beneficiary's files with Validacion 2 in the portal database. Success and Message
            // are not set, and errors propagate.
            using (MySqlConnection connection = new MySqlConnection(_HostingConnectionString))
            {
                connection.Open();
                using (MySqlCommand cmd = new MySqlCommand(query, connection))
                {
                    cmd.Parameters.AddWithValue("@Id_Determinacion", idDeterminacion);
                    cmd.Parameters.AddWithValue("@IdBeneficiario", idBeneficiario);
                    cmd.Parameters.AddWithValue("@Validacion", 2);
                    using (MySqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int approved = Convert.ToInt32(reader["Approved"]);
                            // Only a count of exactly 7 marks as determined, in the RenveMex
                            // FIN_XML table, every XML that FIN_CtrlLotesDebt links to this
                            // determination. A count of 6 or 8 leaves them unchanged.
                            if (approved == 7)
                            {
                                using (SqlConnection connectionSql = new SqlConnection(_RenveMexConnectionString))
                                {
                                    connectionSql.Open();
                                    SqlCommand cmdSql = new SqlCommand(@"
                                    UPDATE FIN_XML SET IsDetermined = 1, IdUserModified = 0 
                                    FROM FIN_XML X 
                                    LEFT JOIN FIN_CtrlLotesDebt CL ON CL.Xml_Id = X.Xml_Id 
                                    WHERE CL.Id_DeterminacionWeb = @IdDeterminacion", connectionSql);
                                    cmdSql.Parameters.AddWithValue("@IdDeterminacion", idDeterminacion);
                                    cmdSql.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects one payment file. The SQL Server procedure runs first with idArchivo, and only
        /// if it succeeds is the portal copy identified by idMysql set to Validacion 3 with the
        /// comments. The return value is Message, which holds the procedure's text or the exception
        /// message.
        /// </summary>
        public string DisAppproveArchivoDeterminacion(int idArchivo, int idMysql, int idUsuario, int? idBeneficiario, string comentarios = "")
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(_ObvoDexConnectionString))
                {
                    connection.Open();

                    int? xmlId = null;

                    using (MySqlConnection connectionMysql = new MySqlConnection(_HostingConnectionString))
                    {
                        //Get XmlId
                        connectionMysql.Open();
                        // idMysql is an int, so only digits reach the query text. Only the first
                        // row is read.
                        MySqlCommand cmd2 = new MySqlCommand($"SELECT CB.Xml_Id FROM Archivos_Determinacion AD JOIN Catalogo_Beneficiarios CB ON AD.Id_Beneficiario = CB.Id_beneficiario WHERE AD.Id_Archivo = {idMysql}", connectionMysql);
                        using (MySqlDataReader reader = cmd2.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                xmlId =  reader.GetInt32(reader.GetOrdinal("Xml_Id"));                                
                            }
                        }

                        //Disapprove on SQLServer (Disable new XML and DataTable files to determination)
                        SqlCommand command = new SqlCommand("ACO_DisApproveArchivos");
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@IdArchivo", SqlDbType.Int).Value = idArchivo;
                        // With no matching file row xmlId stays null and 0 is sent. A NULL Xml_Id
                        // makes GetInt32 throw, which goes to the catch instead.
                        command.Parameters.AddWithValue("@XmlId", SqlDbType.Int).Value = xmlId.GetValueOrDefault();
                        command.Parameters.AddWithValue("@SComentarios", SqlDbType.VarChar).Value = comentarios;
                        command.Parameters.AddWithValue("@IdUserModified", SqlDbType.Int).Value = idUsuario;

                        var (b, msg, id) = DatabaseHelper.SqlExecuteStoredProcedureNonQuery(command);

                        Success = b;
                        Message = msg;

                        //Update Files in MySQL
                        if (Success)
                        {
                            MySqlCommand command2 = new MySqlCommand($"UPDATE Archivos_Determinacion SET Validacion = 3, Comentarios = @comentarios WHERE Id_Archivo = {idMysql};", connectionMysql);
                            // A null comentarios is stored as an empty string.
                            command2.Parameters.AddWithValue("@comentarios", comentarios ?? "");
                            command2.ExecuteNonQuery();
                        }
                    }

                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }

            return Message;
        }


        public void UpdateBeneficiarioFactura(int xmlId, int idBeneficiario, int idUsuario)
        {
            // Primero, obtener el xml de beneficiario actual
            int xmlIdCatalogo = 0;
            using (MySqlConnection connectionMysql = new MySqlConnection(_HostingConnectionString))
            {
                connectionMysql.Open();
                // The last matching row wins. A missing row or a NULL Xml_Id leaves xmlIdCatalogo
                // at 0.
                MySqlCommand cmd2 = new MySqlCommand($"SELECT Xml_Id FROM Catalogo_Beneficiarios B LEFT JOIN Catalogo_Usuarios U ON U.Id_Usuario = B.Id_usuario WHERE Id_Beneficiario = @idBeneficiario", connectionMysql);
                cmd2.Parameters.AddWithValue("@idBeneficiario", idBeneficiario);
                using (MySqlDataReader readerMysql = cmd2.ExecuteReader())
                {
                    while (readerMysql.Read())
                    {
                        if (!readerMysql.IsDBNull(readerMysql.GetOrdinal("Xml_Id")))
                        {
                            xmlIdCatalogo = readerMysql.GetInt32("Xml_Id");
                        }
                    }
                }
                connectionMysql.Close();
            }

            // When the stored id differs from the new one, the stored id is disabled through
            // FIN_XmlManager before the new one is saved. A beneficiary with no stored id compares
            // as 0, so a nonzero xmlId leads to Disable(0, idUsuario).
            if (xmlId != xmlIdCatalogo)
            {
                //Disable the last XML_Id
                FIN_XmlManager xmlManager = new FIN_XmlManager();
                xmlManager.Disable(xmlIdCatalogo, idUsuario);
            }


            using (MySqlConnection connectionMysql = new MySqlConnection(_HostingConnectionString))
            {
                connectionMysql.Open();
                MySqlCommand command = new MySqlCommand("UPDATE Catalogo_Beneficiarios SET Xml_Id = @Xml_Id WHERE Id_beneficiario = @idBeneficiario", connectionMysql);
                command.Parameters.AddWithValue("@Xml_Id", xmlId);
                command.Parameters.AddWithValue("@idBeneficiario", idBeneficiario);
                // Nothing in this method is caught, and Success is not set.
                command.ExecuteNonQuery();
                connectionMysql.Close();
            }

            return;
        }

        public void UpdateSaldosPendientes(List<Debt> debts)
        {
            //update the depositshare
            var xmlIds = debts.Select(debt => debt.Xml_Id).ToList();
            // Sends the Xml_Id of each debt as one JSON array, so ids 4 and 9 give '[4,9]' and an
            // empty list gives '[]'. Duplicates are sent as they are. Errors propagate and Success
            // is not set.
            var FinXmlIds = JsonSerializer.Serialize(xmlIds);

            using var _connection = new MySqlConnection(_HostingConnectionString);

            _connection.Open();

            using var _command = new MySqlCommand(@"CALL SetPaidDeterminacion(?ids_xml);", _connection);
            _command.Parameters.AddWithValue("?ids_xml", FinXmlIds);
            _command.ExecuteNonQuery();
        }

        public void RestoreSaldosPendientes(List<CtrlScheduledPayment> debts)
        {
            var xmlIds = debts.Select(debt => debt.Xml_Id).ToList();
            // Same JSON shape as UpdateSaldosPendientes, sent to RestoreLoteBalance.
            var FinXmlIds = JsonSerializer.Serialize(xmlIds);

            using var _connection = new MySqlConnection(_HostingConnectionString); 
            
            _connection.Open();

            using var _command = new MySqlCommand(@"CALL RestoreLoteBalance(?ids_xml)", _connection);
            _command.Parameters.AddWithValue("?ids_xml", FinXmlIds);
            _command.ExecuteNonQuery();
        }

        public void UpdatePaidDetermination(int idDeterminacion, int xmlId)
        {
            try
            {
                DataTable dt = new DataTable();
                using (MySqlConnection sqlConnection = new MySqlConnection(_HostingConnectionString))
                {
                    sqlConnection.Open();
                    // Calls SetPaidDeterminacion by name with IdDeterminacion. The table it
                    // returns goes to ACO_SetPaidLotes as the structured @Lotes parameter, so its
                    // columns must fit that table type. A failure in the SQL Server step does not
                    // reverse the portal change.
                    MySqlCommand command = new MySqlCommand("SetPaidDeterminacion", sqlConnection);
                    command.CommandType = CommandType.StoredProcedure;
                    command.Parameters.AddWithValue("IdDeterminacion", idDeterminacion);
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        dt.Load(reader);
                    }

                    sqlConnection.Close();
                }

                SqlCommand comm = new SqlCommand("ACO_SetPaidLotes");
                comm.CommandType = CommandType.StoredProcedure;
                comm.Parameters.AddWithValue("@Lotes", SqlDbType.Structured).Value = dt;
                var (b, msg, id) = DatabaseHelper.SqlExecuteStoredProcedureNonQuery(comm);
                Success = b;
                Message = msg;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;
            }
        }

        public void SetRevision1(int idDeterminacionWeb, bool isrevision = false)
        {
            try
            {
                // Sets only IsRevision1. Calling without isrevision clears the flag.
                string procedureName = "UPDATE Determinacion SET IsRevision1 = @IsRevision WHERE Id_Determinacion = @idDeterminacion";
                MySqlParameter[] parameters = new MySqlParameter[] {
                    new MySqlParameter("@idDeterminacion", idDeterminacionWeb),
                    new MySqlParameter("@IsRevision", isrevision)
                };
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }
        }

        public void SetRevision2(int idDeterminacionWeb, bool isrevision = false)
        {
            try
            {
                // Sets only IsRevision2. Calling without isrevision clears the flag.
                string procedureName = "UPDATE Determinacion SET IsRevision2 = @IsRevision WHERE Id_Determinacion = @idDeterminacion";
                MySqlParameter[] parameters = new MySqlParameter[] {
                    new MySqlParameter("@idDeterminacion", idDeterminacionWeb),
                    new MySqlParameter("@IsRevision", isrevision)
                };
                Success = MySqlDbHelper.SqlExecuteNonQuery(procedureName, parameters);
            }
            catch (Exception e)
            {
                Message = e.Message;
                Success = false;
            }
        }
        #endregion

        public List<DataTable> GetDataByDetermination(int id_Determinacion)
        {
            List<DataTable> dTables = new List<DataTable>();

            SqlParameter parameter = new SqlParameter("@IdDeterminacion", SqlDbType.Int);
            parameter.Value = id_Determinacion;

            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {   
                SqlCommand cmd = new SqlCommand("spaco_VistaDeterminacion", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(parameter);

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);

                DataSet dataSet = new DataSet();
                connection.Open();
                // Fill puts each result set of spaco_VistaDeterminacion in its own DataTable, and
                // they are returned in the order the procedure produced them. Nothing is caught.
                adapter.Fill(dataSet);
                connection.Close();

                foreach (DataTable dataTable in dataSet.Tables)
                {
                    dTables.Add(dataTable);
                }
            }

            return dTables;
        }

        /// <summary>
        /// Retrieves the bank data for a specified determination.
        /// </summary>
        /// <param name="idDeterminacionWeb">The ID of the determination.</param>
        /// <returns>A tuple containing the bank name and bank account.</returns>
        public (string, string) GetDataBank(int idDeterminacionWeb)
        {
            using (SqlConnection conn = new SqlConnection(_RenveMexConnectionString))
            {
                try
                {
                    conn.Open();
                    string sqlQuery = "FIN_GetDataBank";

                    using (SqlCommand command = new SqlCommand(sqlQuery, conn))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        // Agregar parámetros
                        command.Parameters.Add(new SqlParameter("@IdDeterminacionWeb", SqlDbType.Int) { Value = idDeterminacionWeb });
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            string DataBank = null;
                            string accountNumber = null;

                            while (reader.Read())
                            {
                                // Columns 1 and 2 are taken by position from the last row, so the
                                // procedure's column order matters. No row gives (null, null). Any
                                // error, including a NULL in either column that makes GetString
                                // throw, gives ('', '').
                                DataBank = reader.GetString(1);
                                accountNumber = reader.GetString(2);
                            }
                            return (DataBank, accountNumber);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("An error occurred: " + ex.Message);
                    return ("", "");
                }
            }
        }
    }
}
