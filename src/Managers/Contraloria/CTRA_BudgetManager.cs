/*
 * Manages a hierarchical catalog of budget accounts and the budgets attached to it, using two SQL
 * Server databases whose connection strings come from application configuration. It covers catalog
 * rows with their department links and accounting-account links, and yearly department budgets
 * split into monthly amounts with a log of adjustments. It also handles notes matched to a chain
 * of account ids, and bulk loads taken from a spreadsheet sheet. Most writes go through
 * DatabaseHelper, and each later step runs only when the helper's boolean or new id (-1 on
 * failure) says the earlier step worked. Report and bulk-load methods leave their outcome in the
 * instance's Success and Message properties; the static methods return their data or flag
 * directly.
 */
#nullable disable warnings
using Logic.Helpers;
using Logic.Models.Contraloria;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using ExcelDataReader;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Logic.Managers.Contraloria
{
    public class CTRA_BudgetManager
    {
        /// <summary>
        /// Success and Message are set by GetBudgetVsEjercido, GetMovimientos and InsertMultiple,
        /// and hold only the outcome of the most recent of those calls on this instance, so read
        /// them right after the call.
        /// </summary>
        public bool Success { get; set; }
        public string Message { get; set; }
        public int InsertedId { get; set; }
        /// <summary>
        /// Read once when the type is first used; if the named entry is absent, ToString is called
        /// on null and the first use of the class throws.
        /// </summary>
        private static readonly String _RenveMexConnectionString = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
        /// <summary>
        /// The database behind this string holds the Departamento table read by GetIdDepartament,
        /// LoadNamesDepartments and CargarDepartamentos.
        /// </summary>
        private static readonly String _RenveMexRequisiciones = ConfigurationManager.ConnectionStrings["ComprasConnection"].ToString();

        /// <summary>
        /// Soft-deletes one link between a budget account and an accounting account by setting
        /// IsDisabled to 1; the row stays, but CargarCuentasContpaqAsociadas and
        /// CuentaContpaqYaSeleccionadaEnOtraCuenta only see rows with IsDisabled = 0.
        /// </summary>
        public static bool DisableContpaqAccount(int idContpaq, int idBudget)
        {
            string query = "UPDATE CTRA_ContpaqAndBudget set IsDisabled = 1 where IdBudgetAccount = @IdBudget and IdCuenta = @IdCuenta;";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@IdBudget", idBudget), new SqlParameter("@IdCuenta", idContpaq) };
            bool rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            return rows;
        }

        /// <summary>
        /// Updates the account's name and description, then only adds department rows and
        /// accounting links; it removes no existing ones, so an id passed again produces another
        /// row unless the database rejects it. The links use budget.Code as given, with no dash
        /// stripping, and IsAfectable is not set here.
        /// </summary>
        public static bool UpdateDataAccount(BudgetAccount budget, List<int> departamentos, List<BudgetAccount> CuentasContpaq, int idUser)
        {
            bool rows = false;
            string query = "update CTRA_BudgetAccountsCatalog  set [Name] = @Name, [Description] = @Description where IdBudgetAccount = @IdBudget";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@Name", budget.Name),
            new SqlParameter("@Description", budget.Description), new SqlParameter("@IdBudget", budget.IdBudgetAccount)};

            rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            // Department and accounting links are written only after the catalog update reports
            // success.
            if (rows)
            {
                foreach (int dep in departamentos)
                {
                    query = "insert into CTRA_AccountAndSegments(IdBudgetAccount, IdDepartamento)values(@IdBudget,@IdDep);";
                    SqlParameter[] idUpdateDep = new SqlParameter[] { new SqlParameter("@IdBudget", budget.IdBudgetAccount), new SqlParameter("@IdDep", dep) };
                    rows = DatabaseHelper.SqlExecuteNonQuery(query, idUpdateDep, _RenveMexConnectionString, "text");
                }
                // rows now holds only the last department insert; with an empty department list it
                // is still the catalog update's result.
                if (rows)
                {
                    foreach (BudgetAccount cuenta in CuentasContpaq)
                    {
                        // Links start with IsDisabled = 0, so they appear at once in the
                        // active-link lookups.
                        query = "insert into CTRA_ContpaqAndBudget(IdCuenta, ContpaqCode, IdBudgetAccount, ExerciseYear, CodeBudget, IsDisabled, IdUserCreated)values(@IdContpaq, @CodeContpaq, @IdBudget, @year, @CodeBudget, 0, @idUser);";
                        SqlParameter[] idUpdateContpaq = new SqlParameter[] { new SqlParameter("@IdContpaq", cuenta.IdContpaq), new SqlParameter("@CodeContpaq", cuenta.Code)
                        , new SqlParameter("@IdBudget", budget.IdBudgetAccount), new SqlParameter("@year", budget.ExerciseYear),
                        new SqlParameter("@CodeBudget", budget.Code), new SqlParameter("@idUser", idUser)};
                        rows = DatabaseHelper.SqlExecuteNonQuery(query, idUpdateContpaq, _RenveMexConnectionString, "text");

                    }
                }
            }
            // Reflects only the last statement run, so a failed insert earlier in either loop goes
            // unreported when a later one succeeds.
            return rows;
        }

        /// <summary>
        /// Lists the active accounting links of one budget account, joined to an accounts table in
        /// another database to add its Nombre column. Any exception yields null, so callers must
        /// tell null (failure) apart from an empty table (no links).
        /// </summary>
        public static DataTable CargarCuentasContpaqAsociadas(int IdBudget)
        {
            try
            {
                DataTable dt = new DataTable();
                // Same configuration entry as _RenveMexConnectionString, read again on each call.
                string _Cnn = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection connection = new SqlConnection(_Cnn))
                {
                    using (SqlCommand command = new SqlCommand($"select L.IdCuenta, L.ContpaqCode, L.IdBudgetAccount, C.Nombre  from CTRA_ContpaqAndBudget L join [GALDERO\\SQLEXPRESS].[ctRENVEMEX_INTERNACIONAL_2021].[dbo].[cuentas] C on L.IdCuenta = C.Id where IdBudgetAccount = {IdBudget} and L.IsDisabled = 0", connection))
                    {
                        command.CommandType = CommandType.Text;
                        SqlDataAdapter da = new SqlDataAdapter(command);
                        connection.Open();
                        da.Fill(dt);
                    }
                }
                return dt;
            }
            catch (Exception)
            {

                return null;
            }
        }
        /// <summary>
        /// Returns whatever rows the parameterless procedure CTRA_GenerateTreeContpaqAccounts
        /// produces, or null on any exception.
        /// </summary>
        public static DataTable CargarCuentasContpaq()
        {
            try
            {
                DataTable dt = new DataTable();
                string _Cnn = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection connection = new SqlConnection(_Cnn))
                {
                    using (SqlCommand command = new SqlCommand("CTRA_GenerateTreeContpaqAccounts", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        SqlDataAdapter da = new SqlDataAdapter(command);
                        connection.Open();
                        da.Fill(dt);
                    }
                }
                return dt;
            }
            catch (Exception)
            {

                return null;
            }

        }

        /// <summary>
        /// The procedure decides which rows are disabled for the given budget id and account type;
        /// "proc" makes the helper run the name as a stored procedure instead of text.
        /// </summary>
        public static bool DisableBudgets(int idBudget, int typeAccount)
        {
            string query = "CTRA_DisableBudgets";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@IdBudget", idBudget), new SqlParameter("@typeAccount", typeAccount) };

            bool rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "proc");
            return rows;
        }

        /// <summary>
        /// Reads LevelToBudget from the configuration row whose date range covers today; a NULL
        /// FechaEnd is replaced by the server's current time, so that row stays open-ended. For
        /// example, FechaInit on the first of a month with FechaEnd NULL matches every day from
        /// then on. When several rows match, the last one read wins; with none the result is 0.
        /// Errors while reading are only printed, but errors when opening or executing propagate.
        /// </summary>
        public static int GetLevelToBudget()
        {
            int level = 0;
            // DateTime.Today is midnight, so a row whose FechaEnd is today's date at midnight
            // still matches.
            DateTime fechaActual = DateTime.Today;
            string query = $"SELECT LevelToBudget FROM CTRA_ConfigBudgetsAccounts WHERE @FechaConsulta >= FechaInit AND @FechaConsulta <= ISNULL(FechaEnd, GETDATE());";
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    // Agregar parámetros para evitar inyección SQL
                    command.Parameters.AddWithValue("@FechaConsulta", fechaActual);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        try
                        {
                            while (reader.Read())
                            {
                                level = Convert.ToInt32(reader["LevelToBudget"]);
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
            return level;
        }
        /// <summary>
        /// Asks CTRA_GenerateCodeBudget for the next code under a parent for an account type and
        /// takes the Codigo column of the first row. Every error, including a failed connection, is
        /// printed and yields an empty string, so callers should treat "" as no code.
        /// </summary>
        public static string GenerateBudgetNumber(int tipoCuenta, int idParent)
        {
            string codigo = "";
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                try
                {
                    connection.Open();
                    using (SqlCommand command = new SqlCommand("CTRA_GenerateCodeBudget", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@tipoCuenta", tipoCuenta);
                        command.Parameters.AddWithValue("@idParent", idParent);
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                codigo = reader["Codigo"].ToString();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
            return codigo;
        }

        /// <summary>
        /// Checks whether an id already has an active link in CTRA_ContpaqAndBudget by counting
        /// rows with IsDisabled = 0. It returns true for a count of one or more.
        /// </summary>
        public static bool CuentaContpaqYaSeleccionadaEnOtraCuenta(BudgetAccount nuevoElemento, int typeAccion)
        {
            // typeAccion 1 checks the parent's id, any other value the element's own id; with
            // parent 40 and own id 55, typeAccion 1 queries IdCuenta = 40.
            int idItem = typeAccion == 1 ? nuevoElemento.IdParentBudgetAccount : nuevoElemento.IdBudgetAccount;
            string query = $"SELECT COUNT(*) FROM CTRA_ContpaqAndBudget WHERE IdCuenta = {idItem} and IsDisabled = 0";
            int registrosConsulta = 0;
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(query, connection))
                {

                    // Ejecutar la consulta y obtener el resultado
                    registrosConsulta = (int)command.ExecuteScalar();

                    // Imprimir el resultado
                    Console.WriteLine($"El número de registros con IdCuenta = 1218 es: {registrosConsulta}");
                }
            }

            // Retornar true si hay registros, false si no
            return registrosConsulta > 0;
        }

        /// <summary>
        /// Creates a catalog row, then its department links and accounting links, returning the
        /// outcome of the last statement run. IdConfigBudgetAccount is always written as 1 and
        /// IsDisabled as 0.
        /// </summary>
        public static bool InsertNewBudget(BudgetAccount budget, List<int> departamentos, List<BudgetAccount> CuentasContpaq, int IdUser)
        {
            string query = "INSERT INTO CTRA_BudgetAccountsCatalog(typeAccount, IdParentBudgetAccount, [Name], Code, [Description], IsDisabled, IdConfigBudgetAccount, IdUserCreated)values(@type, @idParent, @name, @Code, @Description, 0, 1, @IdUser); SELECT SCOPE_IDENTITY();";
            // Dashes are removed and the result is written back into budget.Code, so the caller's
            // object changes and the links below get the stripped code; "5-10-02" becomes "51002".
            String Clave = budget.Code.Replace("-", "");
            budget.Code = Clave;
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@type", budget.TypeAccount),
            new SqlParameter("@idParent", budget.IdParentBudgetAccount), new SqlParameter("@name", budget.Name), new SqlParameter("@Code", Clave),
            new SqlParameter("@Description", budget.Description), new SqlParameter("@IdUser", IdUser)};
            // The SELECT SCOPE_IDENTITY() in the batch gives the new IdBudgetAccount; -1 signals
            // that the insert failed, and then nothing else is written.
            int idBudgetAccount = DatabaseHelper.SqlExecuteNonQueryWithId(query, param, _RenveMexConnectionString, "text");
            bool rows = idBudgetAccount != -1;
            if (idBudgetAccount != -1)
            {
                foreach (int dep in departamentos)
                {
                    query = "insert into CTRA_AccountAndSegments(IdBudgetAccount, IdDepartamento)values(@IdBudget,@IdDep);";
                    SqlParameter[] idUpdateDep = new SqlParameter[] { new SqlParameter("@IdBudget", idBudgetAccount), new SqlParameter("@IdDep", dep) };
                    rows = DatabaseHelper.SqlExecuteNonQuery(query, idUpdateDep, _RenveMexConnectionString, "text");
                }
                // rows holds only the last department insert; with no departments it is still
                // true from the account insert, so the accounting links are still written.
                if (rows)
                {
                    foreach (BudgetAccount cuenta in CuentasContpaq)
                    {
                        // Unlike UpdateDataAccount, this insert fills IsAfectable, taking it from
                        // each linked account's TypeAccount.
                        query = "insert into CTRA_ContpaqAndBudget(IdCuenta, ContpaqCode, IdBudgetAccount, ExerciseYear, CodeBudget, IsDisabled, IdUserCreated, IsAfectable)values(@IdContpaq, @CodeContpaq, @IdBudget, @year, @CodeBudget, 0, @IdUser, @afectable);";
                        SqlParameter[] idUpdateContpaq = new SqlParameter[] { new SqlParameter("@IdContpaq", cuenta.IdContpaq), new SqlParameter("@CodeContpaq", cuenta.Code)
                        , new SqlParameter("@IdBudget", idBudgetAccount), new SqlParameter("@year", budget.ExerciseYear),
                        new SqlParameter("@CodeBudget", budget.Code),new SqlParameter("@IdUser", IdUser)
                        , new SqlParameter("@afectable", cuenta.TypeAccount)};
                        rows = DatabaseHelper.SqlExecuteNonQuery(query, idUpdateContpaq, _RenveMexConnectionString, "text");

                    }
                }
            }
            // False when the catalog insert failed; otherwise the result of the last department or
            // link insert.
            return rows;
        }
        /// <summary>
        /// Returns active children of a parent for one account type, with IdBudgetAccount renamed
        /// IdBudget. Exceptions propagate. LoadBudgets applies the same filter but takes
        /// typeAccount first and idParent second, so check argument order when switching between
        /// them.
        /// </summary>
        public static DataTable GetBudgets(int idParent, int typeAccount)
        {
            DataTable dt = new DataTable();
            string query = $"select IdBudgetAccount as IdBudget,typeAccount, IdParentBudgetAccount, [Name], Code, [Description] from CTRA_BudgetAccountsCatalog where IdParentBudgetAccount = {idParent} and typeAccount = {typeAccount} and IsDisabled = 0";
            using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
            {
                connection.Open();


                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    {
                        adapter.Fill(dt);
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// Runs the budget-versus-spent report: the period list becomes a one-column table sent as
        /// a table-valued parameter to CTRA_GetBudgetAndExercised along with the filters. Success
        /// and Message are then taken from DatabaseHelper.CheckDbResult on the filled table. On an
        /// exception, Message gets the exception text, Success becomes false and null is returned.
        /// The method has no await, so all work runs on the caller's thread before the task is
        /// returned.
        /// </summary>
        public async Task<DataTable> GetBudgetVsEjercido(int typeConsult, List<int> periods, int fiscalYear, int fiscalYearEnd, int? idMaestra = 0, int? idMayor = 0, int? idDepartamento = 0, int idUsuario = 0, int idUnidadNegocio = 1, IProgress<bool> progressReport = null, string search = "")
        {
            var periodsTable = new DataTable();
            // The single int column "Id" is the shape @periods receives; an empty list sends an
            // empty table and repeated periods are sent as separate rows.
            periodsTable.Columns.Add("Id", typeof(int));

            foreach (var period in periods)
            {
                periodsTable.Rows.Add(period);
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand("CTRA_GetBudgetAndExercised")
                {
                    CommandType = CommandType.StoredProcedure
                };
                // Each AddWithValue receives the SqlDbType value as its initial value, which the
                // .Value assignment on the same line overwrites; no type is set explicitly on
                // these parameters.
                sqlCommand.Parameters.AddWithValue("@typeConsult", SqlDbType.Int).Value = typeConsult;
                sqlCommand.Parameters.AddWithValue("@fiscalYear", SqlDbType.Int).Value = fiscalYear;
                sqlCommand.Parameters.AddWithValue("@fiscalYearEnd", SqlDbType.Int).Value = fiscalYearEnd;
                sqlCommand.Parameters.AddWithValue("@periods", SqlDbType.Structured).Value = periodsTable;
                sqlCommand.Parameters.AddWithValue("@idMaestra", SqlDbType.Int).Value = idMaestra;
                sqlCommand.Parameters.AddWithValue("@idMayor", SqlDbType.Int).Value = idMayor;
                sqlCommand.Parameters.AddWithValue("@idUsuario", SqlDbType.Int).Value = idUsuario;
                sqlCommand.Parameters.AddWithValue("@idDepartamento", SqlDbType.Int).Value = idDepartamento;
                sqlCommand.Parameters.AddWithValue("@idUnidadNegocio", SqlDbType.Int).Value = idUnidadNegocio;
                sqlCommand.Parameters.AddWithValue("@search", SqlDbType.NVarChar).Value = search;

                // Preset here so that a successful fill always ends with the helper's verdict
                // rather than a stale value from an earlier call.
                Success = true;
                Message = string.Empty;

                DataTable dataTable = new DataTable();
                using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
                {
                    // The assignment yields the same connection object, so this using disposes the
                    // connection that the outer using also disposes.
                    using (sqlCommand.Connection = connection)
                    {
                        using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand))
                        {
                            adapter.Fill(dataTable);
                        }
                    }
                }

                (Success, Message, _) = DatabaseHelper.CheckDbResult(dataTable);
                // The listener gets false only after the table is filled and checked; on the
                // exception path it is not notified.
                progressReport?.Report(false);

                return dataTable;
            }
            catch (Exception ex)
            {
                // The exception text is kept for the caller, who must check Success or the null
                // result.
                Message = ex.Message;
                Success = false;

                return null;
            }
        }

        /// <summary>
        /// Finds a department id by its Alias in the purchasing database. If several rows share the
        /// alias the last one read wins, and when none match the result is 0. A null name is sent
        /// as DBNull, which an equality test in SQL does not match, so it also returns 0.
        /// </summary>
        public int GetIdDepartament(string name)
        {
            int row = 0;
            using (SqlConnection con = new SqlConnection(_RenveMexRequisiciones))
            {
                con.Open();
                var sql = "select id_departamento  from Departamento where Alias = @alias";
                SqlCommand cmd = new SqlCommand(sql, con);
                cmd.Parameters.AddWithValue("@alias", (object)name ?? DBNull.Value);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = reader.GetInt32(0);                       
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Maps the business units of the departments assigned to a user to display names: 1 is
        /// MICHOACÁN, 2 VILLITA and 3 JALISCO. Any other unit id is skipped without notice. The
        /// list follows the order the DISTINCT query returns and is empty when the user has no
        /// departments.
        /// </summary>
        public List<string> GetUnidadesNegocio(int userId)
        {
            int row = 0;
            List<string> nombresUnidadesNegocio= new List<string>();
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"select distinct(D.id_UnidadNegocio) from AUT_UserSegmentos S join BD_REQUISICIONES.dbo.Departamento D on S.Id_Departamento = D.id_departamento where s.Id_User = {userId}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = reader.GetInt32(0);
                        switch (row)
                        {
                            case 1:
                                nombresUnidadesNegocio.Add("MICHOACÁN");
                                break;
                            case 2:
                                nombresUnidadesNegocio.Add("VILLITA");
                                break;
                            case 3:
                                nombresUnidadesNegocio.Add("JALISCO");
                                break;
                        }
                       
                    }
                }
            }
            return nombresUnidadesNegocio;
        }

        /// <summary>
        /// Sets the department budget's total to the sum of the months, then updates each month and
        /// logs real changes. Only the header update's result is returned, so month and log
        /// failures do not show in the return value.
        /// </summary>
        public bool SaveEditBudgetedAccount(BudgetedAccounts budget, int IdUser, List<BudgetedMonth> Months)
        {
            bool rows = false;
            // Sum ignores null month amounts, so months of 100, null and 250 give a total of 350.
            budget.Presupuestado = Months.Sum(month => month.Amount) ?? 0;
            string query = $"update CTRA_DepartmentAffectableBudget set Amount = @amount, UpdateTime = @updateTime, IdUserModified = @IdUser where IdDepartmentBudget = @IdDepartmentBudget";
            SqlParameter[] paramData = new SqlParameter[] { new SqlParameter("@amount", budget.Presupuestado), new SqlParameter("@updateTime", DateTime.Now), new SqlParameter("@IdUser", IdUser), new SqlParameter("@IdDepartmentBudget", budget.IdDepartmentBudget) };
            rows = DatabaseHelper.SqlExecuteNonQuery(query, paramData, _RenveMexConnectionString, "text");
            bool rows2 = false;
            if (rows)
            {
                foreach (BudgetedMonth month in Months)
                {

                    (int, float) infoAmounts = GetInfoMonth(budget.IdDepartmentBudget, month.Period);
                    // The Amount <> @amount filter leaves unchanged months untouched, so whether a
                    // log row follows depends on what the helper reports for an update that
                    // changes no row.
                    query = $"update CTRA_ApportionmentBudget set Amount = @amount, UpdateTime = @updateTime ,IdUserModified = @IdUser where IdDepartmentBudget = @IdDepartmentBudget and Period = @period and Amount <> @amount;";
                    SqlParameter[] paramData2 = new SqlParameter[] { new SqlParameter("@amount", month.Amount), new SqlParameter("@updateTime", DateTime.Now), new SqlParameter("@IdUser", IdUser), new SqlParameter("@IdDepartmentBudget", budget.IdDepartmentBudget), new SqlParameter("@period", month.Period) };
                    rows2 = DatabaseHelper.SqlExecuteNonQuery(query, paramData2, _RenveMexConnectionString, "text");

                    if (rows2)
                    {
                        // AdjustmentType 2 marks an edit; SaveNewBudgetedAccount logs type 1 for
                        // the first values.
                        query = $"insert into CTRA_AdjustmentBudget(TableName, IdRecord, NewValue, OldValue, AdjustmentType, TimeStamp, IdUserCreated)values('CTRA_ApportionmentBudget', @IdRecord, @newValue, @oldValue, 2, @updateTime, @IdUser)";
                        SqlParameter[] paramsInserAdj = new SqlParameter[] { new SqlParameter("@IdRecord", infoAmounts.Item1), new SqlParameter("@newValue", month.Amount), new SqlParameter("@oldValue", infoAmounts.Item2), new SqlParameter("@updateTime", DateTime.Now), new SqlParameter("@IdUser", IdUser) };
                        rows2 = DatabaseHelper.SqlExecuteNonQuery(query, paramsInserAdj, _RenveMexConnectionString, "text");
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Returns the id and amount of the monthly row for a department budget and period, or (0,
        /// 0) if there is none; with several rows the last one read wins. The amount becomes a
        /// float, which keeps about seven significant digits, so 1234567.89 is read as 1234567.875.
        /// </summary>
        private (int idApportiment, float amount) GetInfoMonth(int id, int periodo)
        {
            int row = 0;
            float amount = 0;
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"SELECT IdApportionmentBudget, Amount FROM CTRA_ApportionmentBudget where IdDepartmentBudget = {id} and Period = {periodo}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = Convert.ToInt32(reader["IdApportionmentBudget"]);
                        amount = Convert.ToSingle(reader["Amount"]);
                    }
                }
            }
            return (row, amount);
        }

        /// <summary>
        /// Creates an authorized, active department budget whose amount is the sum of the months,
        /// with empty Code, Description and AuthorizedCommentary. Each month then gets an
        /// apportionment row plus a type 1 log row whose old and new values are both that month's
        /// amount. The return is the last log insert's result, so an empty month list inserts a
        /// zero header yet returns false.
        /// </summary>
        public bool SaveNewBudgetedAccount(BudgetedAccounts budget, int IdUser, List<BudgetedMonth> Months)
        {
            budget.Presupuestado = Months.Sum(month => month.Amount) ?? 0;
            string query = $"insert into CTRA_DepartmentAffectableBudget(IdDepartamento, IdBudgetAccount, Amount, IsAuthorized, ExerciseYear, TimeStamp, IdUserCreated, IsDisabled, Code, Description, IsActive, AuthorizedCommentary) values (@IdDep, @IdAccount, @amount,1,@year,@fechaActual, @IdUser, 0, '', '', 1, ''); SELECT SCOPE_IDENTITY();";
            SqlParameter[] paramData = new SqlParameter[] { new SqlParameter("@IdDep", budget.IdDepartment), new SqlParameter("@IdAccount", budget.IdBudget), new SqlParameter("@amount", budget.Presupuestado), new SqlParameter("@year", budget.YearExercise), new SqlParameter("@fechaActual", DateTime.Now), new SqlParameter("@IdUser", IdUser) };
            int idDepartmentBudget = DatabaseHelper.SqlExecuteNonQueryWithId(query, paramData, _RenveMexConnectionString, "text");

            bool rows = false;
            if (idDepartmentBudget != -1)
            {
                // The new id is written back so the caller's object refers to the stored budget.
                budget.IdDepartmentBudget = idDepartmentBudget;
                foreach (BudgetedMonth month in Months)
                {
                    query = $"insert into CTRA_ApportionmentBudget(Period, Amount, IdDepartmentBudget, TimeStamp, IdUserCreated) values (@period, @amount, @IdDepartmentBudget, @fechaActual, @IdUser);  SELECT SCOPE_IDENTITY();";
                    SqlParameter[] paramData2 = new SqlParameter[] { new SqlParameter("@period", month.Period), new SqlParameter("@amount", month.Amount), new SqlParameter("@IdDepartmentBudget", idDepartmentBudget), new SqlParameter("@fechaActual", DateTime.Now), new SqlParameter("@IdUser", IdUser) };
                    int idApportionment = DatabaseHelper.SqlExecuteNonQueryWithId(query, paramData2, _RenveMexConnectionString, "text");
                    query = $"insert into CTRA_AdjustmentBudget(TableName, IdRecord, NewValue, OldValue, AdjustmentType, TimeStamp, IdUserCreated)values('CTRA_ApportionmentBudget', @IdRecord, @newValue, @oldValue, 1, @updateTime, @IdUser)";
                    SqlParameter[] paramsInserAdj = new SqlParameter[] {new SqlParameter("@IdRecord", idApportionment), new SqlParameter("@newValue", month.Amount), new SqlParameter("@oldValue", month.Amount), new SqlParameter("@updateTime", DateTime.Now), new SqlParameter("@IdUser", IdUser) };
                    rows = DatabaseHelper.SqlExecuteNonQuery(query, paramsInserAdj, _RenveMexConnectionString, "text");
                }
            }
            return rows;
        }
        /// <summary>
        /// Follows the same pattern as GetBudgetVsEjercido with procedure CTRA_GetMovimientos,
        /// without the typeConsult, user, business-unit and search filters. It sets Success,
        /// Message and the progress report in the same way, and returns null after an exception.
        /// </summary>
        public async Task<DataTable> GetMovimientos(List<int> periods, int fiscalYear, int fiscalYearEnd, int? idMaestra = 0, int? idMayor = 0, int? idDepartamento = 0, IProgress<bool> progressReport = null)
        {
            var periodsTable = new DataTable();
            periodsTable.Columns.Add("Id", typeof(int));

            foreach (var period in periods)
            {
                periodsTable.Rows.Add(period);
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand("CTRA_GetMovimientos")
                {
                    CommandType = CommandType.StoredProcedure
                };
                sqlCommand.Parameters.AddWithValue("@fiscalYear", SqlDbType.Int).Value = fiscalYear;
                sqlCommand.Parameters.AddWithValue("@fiscalYearEnd", SqlDbType.Int).Value = fiscalYearEnd;
                sqlCommand.Parameters.AddWithValue("@periods", SqlDbType.Structured).Value = periodsTable;
                sqlCommand.Parameters.AddWithValue("@idMaestra", SqlDbType.Int).Value = idMaestra;
                sqlCommand.Parameters.AddWithValue("@idMayor", SqlDbType.Int).Value = idMayor;
                sqlCommand.Parameters.AddWithValue("@idDepartamento", SqlDbType.Int).Value = idDepartamento;

                Success = true;
                Message = string.Empty;

                DataTable dataTable = new DataTable();
                using (SqlConnection connection = new SqlConnection(_RenveMexConnectionString))
                {
                    using (sqlCommand.Connection = connection)
                    {
                        using (SqlDataAdapter adapter = new SqlDataAdapter(sqlCommand))
                        {
                            adapter.Fill(dataTable);
                        }
                    }
                }

                (Success, Message, _) = DatabaseHelper.CheckDbResult(dataTable);
                progressReport?.Report(false);

                return dataTable;
            }
            catch (Exception ex)
            {
                Message = ex.Message;
                Success = false;

                return null;
            }
        }
        /// <summary>
        /// Returns every department id linked to a budget account, in the order the reader returns
        /// them; the list is empty when there are none.
        /// </summary>
        public static List<int> GetDepartamentosSeleccionados(int IdBudgetAccount)
        {
            List<int> departamentosSeleccionados = new List<int>();
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"select IdDepartamento from CTRA_AccountAndSegments where IdBudgetAccount = {IdBudgetAccount}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        departamentosSeleccionados.Add(reader.GetInt32(0));
                    }
                }
            }
            return departamentosSeleccionados;
        }

        /// <summary>
        /// Bulk-loads budgets from the fourth sheet (index 3) of a workbook, using its first row as
        /// headers. The first fifteen columns must carry the expected names in order. The whole
        /// table then goes to CTRA_InsertMultipleBudget as a table-valued parameter, and Success
        /// and Message come from the helper. A bad header row returns an empty table. If the sheet
        /// does not exist, ReadExcel gives null, the column access throws, and the method returns
        /// null with the exception text in Message.
        /// </summary>
        public DataTable InsertMultiple(string path, int idUsuario)
        {
            try
            {
                bool error = false;
                string mensaje = "";
                DataTable dt = ReadExcel(path, sheetIndex: 3);
                // Total columns are dropped before the header check and before sending, so such a
                // column is neither checked nor sent to the procedure.
                if (dt.Columns.Contains("Total"))
                    dt.Columns.Remove("Total");

                if (dt.Columns.Contains("total"))
                    dt.Columns.Remove("total");


                // Columns after the fifteenth are not checked and are sent to the procedure as
                // they are.
                string[] headers = { "nosegmento", "idcuentamaestra", "cuenta", "enero", "febrero", "marzo", "abril", "mayo", "junio", "julio", "agosto", "septiembre", "octubre", "noviembre", "diciembre" };
                for (int j = 0; j < headers.Length; j++)
                {
                    // The comparison lower-cases and trims, so a header "  Enero " passes for
                    // "enero", but a missing column or a different order such as "febrero" in
                    // fourth place fails.
                    if (!(dt.Columns.Count > j && dt.Columns[j] != null && dt.Columns[j].ColumnName.ToLower().Trim().Equals(headers[j])))
                    {

                        error = true;
                        break;
                    }
                }
                if (error)
                {
                    mensaje = "Al archivo esta en un formato incorrecto.";
                    Success = false;
                    Message = mensaje;
                    return new DataTable();
                }

                SqlCommand command = new SqlCommand("CTRA_InsertMultipleBudget");
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Budget", SqlDbType.Structured).Value = dt;
                // The fiscal year is a fixed value here, not taken from the arguments.
                command.Parameters.AddWithValue("@Ejercicio", SqlDbType.Int).Value = 2025;
                command.Parameters.AddWithValue("@IdUserCreated", SqlDbType.Int).Value = idUsuario;

                (Success, Message, _) = DatabaseHelper.SqlExecuteStoredProcedureNonQuery(command);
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
        /// Returns the parent id of a budget account, or 0 when the account id is not found.
        /// </summary>
        public static int GetIdParent(int idChild)
        {
            int row = 0;
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"select IdParentBudgetAccount  from CTRA_BudgetAccountsCatalog  where IdBudgetAccount = {idChild}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = reader.GetInt32(0);
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Takes ExerciseYear from the account's link rows, including disabled ones. With several
        /// links the last one read wins, and with none the result is 0.
        /// </summary>
        public static int GetYearExercise(int idBudget)
        {
            int row = 0;
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"select ExerciseYear  from CTRA_ContpaqAndBudget where IdBudgetAccount = {idBudget}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = reader.GetInt32(0);
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Both deletes run in one batch between BEGIN and COMMIT so the note's content and its
        /// hierarchy rows go together; any exception from the helper gives false.
        /// </summary>
        public bool DeleteNote(int IdNota)
        {
            bool rows = false;
            string query = "BEGIN TRANSACTION;" +
                          "DELETE FROM CTRA_NotesContent WHERE IdNoteContent = @idNota;" +
                          "DELETE FROM CTRA_NotesLevelHierarchy WHERE IdNoteContent = @idNota;" +
                          "COMMIT TRANSACTION;";
            try
            {
                SqlParameter[] param = new SqlParameter[] { new SqlParameter("@idNota", IdNota) };
                rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            }
            catch (Exception ex)
            {
                rows = false;
            }
            return rows;
        }

        /// <summary>
        /// Finds a note attached to account ids[i-1] at each level i from 1 to nLevels and returns
        /// its Priority; it returns 0 when none matches, or the last one's priority when several
        /// do. ids must hold at least nLevels items, and an nLevels of 0 leaves the WHERE clause
        /// empty so the statement fails.
        /// </summary>
        public int ExistsNote(List<int> ids, int nLevels)
        {
            int row = 0;
            string condition = "";
            for (int i = 1; i <= nLevels; i++)
            {
                // For ids [7, 12] and nLevels 2 this builds "(level 1 AND account 7) or (level 2
                // AND account 12)", and HAVING COUNT(*) = 2 keeps notes matching both pairs. COUNT
                // only sees rows that pass the WHERE, so a note that also has a level 3 row still
                // matches.
                condition += $" (ngn.LevelHierarchy = {i} AND ngn.IdAccount = {ids[i - 1]})";
                if (i < nLevels)
                {
                    condition += " or ";
                }
            }
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                string sql =
                    "SELECT ng.Priority " +
                    "FROM CTRA_NotesContent ng " +
                    "JOIN CTRA_NotesLevelHierarchy ngn ON ng.IdNoteContent = ngn.IdNoteContent " +
                    $"where {condition}" +
                    "GROUP BY ng.IdNoteContent, ng.[Content], ng.Priority  " +
                   $"HAVING COUNT(*) = {nLevels};";

                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        row = Convert.ToInt32(reader["Priority"].ToString());
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Uses the same level-and-account matching as ExistsNote and returns the note text,
        /// whether one was found, a priority label and the note id. With no match it returns the
        /// placeholder text, false, an empty label and 0. Priority 1, 2 and 3 map to ALTA, MEDIA
        /// and BAJA; any other value leaves the label empty while found is true.
        /// </summary>
        public (string, bool, string, int) GetNoteByBudget(List<int> ids, int nLevels)
        {
            string note = "NO HAY NOTAS AUN... ESCRIBE UNA!";
            int row = 0;
            string priority = "";
            string condition = "";
            bool exists = false;
            int idNota = 0;
            for (int i = 1; i <= nLevels; i++)
            {
                condition += $" (ngn.LevelHierarchy = {i} AND ngn.IdAccount = {ids[i - 1]})";
                if (i < nLevels)
                {
                    condition += " or ";
                }
            }
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                string sql =
                    "SELECT ng.IdNoteContent, ng.[Content]  as note, ng.Priority " +
                    "FROM CTRA_NotesContent ng " +
                    "JOIN CTRA_NotesLevelHierarchy ngn ON ng.IdNoteContent = ngn.IdNoteContent " +
                    $"where {condition}" +
                    "GROUP BY ng.IdNoteContent, ng.[Content], ng.Priority  " +
                   $"HAVING COUNT(*) = {nLevels};";

                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        idNota = Convert.ToInt32(reader["IdNoteContent"].ToString());
                        note = reader["note"].ToString();
                        row = Convert.ToInt32(reader["Priority"].ToString());
                        exists = true;
                        switch (row)
                        {
                            case 1:
                                priority = "ALTA";
                                break;
                            case 2:
                                priority = "MEDIA";
                                break;
                            case 3:
                                priority = "BAJA";
                                break;
                        }
                    }
                }
            }
            return (note, exists, priority, idNota);
        }

        /// <summary>
        /// Overwrites content and priority of one note by id; the helper's result is returned, and
        /// an exception gives false.
        /// </summary>
        public bool EditNote(string note, int priority, int IdNota)
        {
            bool rows = false;
            string query = $"update CTRA_NotesContent set Content = @note, [Priority] = @priority where IdNoteContent = @idNota";
            try
            {
                SqlParameter[] param = new SqlParameter[] { new SqlParameter("@note", note), new SqlParameter("@priority", priority), new SqlParameter("@idNota", IdNota) };
                rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            }
            catch (Exception ex)
            {
                rows = false;
            }
            return rows;
        }

        /// <summary>
        /// Inserts the note, then one hierarchy row per account id with level i + 1 for ids[i], the
        /// same pairing ExistsNote and GetNoteByBudget search for. Hierarchy rows are written only
        /// when the note insert returned an id other than -1. The return value is the last
        /// hierarchy insert's result, or false after an exception.
        /// </summary>
        public bool SaveNewNote(string note, int priority, List<int> IdsAccount, int levels)
        {
            bool rows = true;
            int idNota = -1;
            string query = "insert into CTRA_NotesContent(Content, Priority) values (@note, @priority);SELECT SCOPE_IDENTITY();";
            try
            {
                SqlParameter[] param = new SqlParameter[] { new SqlParameter("@note", note), new SqlParameter("@priority", priority) };
                idNota = DatabaseHelper.SqlExecuteNonQueryWithId(query, param, _RenveMexConnectionString, "text");
                if (idNota != -1)
                {
                    for (int i = 0; i < IdsAccount.Count; i++)
                    {
                        query = $"insert into CTRA_NotesLevelHierarchy(IdNoteContent, LevelHierarchy, IdAccount)values(@IdNota, @level , @IdCuenta)";
                        SqlParameter[] paramsData = new SqlParameter[] { new SqlParameter("@IdNota", idNota), new SqlParameter("@level", i + 1), new SqlParameter("@IdCuenta", IdsAccount[i]) };
                        rows = DatabaseHelper.SqlExecuteNonQuery(query, paramsData, _RenveMexConnectionString, "text");

                    }
                }
            }
            catch (Exception ex)
            {
                rows = false;
            }
            return rows;
        }

        /// <summary>
        /// With user 0, returns the aliases of the departments in the given business unit;
        /// otherwise it returns the aliases of the departments assigned to that user, and the unit
        /// is ignored. Only the aliases are returned, although the ids are also selected.
        /// </summary>
        public static IEnumerable<string> LoadNamesDepartments(int unidadNegocio, int user = 0)
        {
            List<string> departs = new List<string>();
            using (SqlConnection con = new SqlConnection(_RenveMexRequisiciones))
            {
                con.Open();
                var sql = user == 0 ? $"select id_departamento, Alias  from Departamento where id_UnidadNegocio = {unidadNegocio}" : $"select D.id_departamento, D.Alias  from Departamento  D JOIN BD_RenveMex.DBO.AUT_UserSegmentos S ON D.id_departamento = S.Id_Departamento where S.Id_User = {user}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        departs.Add(reader["Alias"].ToString());
                    }
                }
            }
            return departs;
        }
        /// <summary>
        /// Returns every department as a CTRA_ItemDep with IsSelected false, whatever its business
        /// unit.
        /// </summary>
        public static IEnumerable<CTRA_ItemDep> CargarDepartamentos()
        {
            List<CTRA_ItemDep> departs = new List<CTRA_ItemDep>();
            using (SqlConnection con = new SqlConnection(_RenveMexRequisiciones))
            {
                con.Open();
                var sql = "select id_departamento, Alias  from Departamento";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        departs.Add(new CTRA_ItemDep { IdDep = Convert.ToInt32(reader["id_departamento"].ToString()), Name = reader["Alias"].ToString(), IsSelected = false });
                    }
                }
            }
            return departs;
        }

        /// <summary>
        /// Returns the active children of a parent for one account type as typed objects with id,
        /// type, parent and name; Code and Description are not filled.
        /// </summary>
        public static IEnumerable<BudgetAccount> LoadBudgets(int typeAccount, int idParent)
        {
            List<BudgetAccount> accounts = new List<BudgetAccount>();
            using (SqlConnection con = new SqlConnection(_RenveMexConnectionString))
            {
                con.Open();
                var sql = $"select IdBudgetAccount, TypeAccount, IdParentBudgetAccount, [name] from CTRA_BudgetAccountsCatalog where IsDisabled = 0 and typeAccount = {typeAccount} and IdParentBudgetAccount = {idParent}";
                SqlCommand cmd = new SqlCommand(sql, con);
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        accounts.Add(new BudgetAccount
                        {
                            IdBudgetAccount = Convert.ToInt32(reader["IdBudgetAccount"]),
                            TypeAccount = Convert.ToInt32(reader["TypeAccount"]),
                            IdParentBudgetAccount = Convert.ToInt32(reader["IdParentBudgetAccount"]),
                            Name = reader["name"].ToString()
                        });
                    }
                }
            }
            return accounts;
        }

        /// <summary>
        /// Reads every sheet of a workbook into memory and returns the one at sheetIndex, or null
        /// when the workbook has fewer sheets. The code-page provider is registered so that older
        /// workbook encodings can be decoded. FileShare.ReadWrite lets the file be read while
        /// another program still has it open for writing.
        /// </summary>
        public static DataTable ReadExcel(string filePath, int sheetIndex)
        {
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            using (var stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                var result = reader.AsDataSet(new ExcelDataSetConfiguration
                {
                    ConfigureDataTable = _ => new ExcelDataTableConfiguration
                    {
                        UseHeaderRow = true // Usa la primera fila como encabezados
                    }
                });

                // Seleccionar la hoja especificada
                var dataTable = result.Tables.Count > sheetIndex ? result.Tables[sheetIndex] : null;

                return dataTable;
            }
        }
        /// <summary>
        /// True when every required name exists as a column; an empty list of required names also
        /// gives true.
        /// </summary>
        public static bool ValidateHeaders(DataTable dt, string[] requiredHeaders)
        {
            return requiredHeaders.All(header => dt.Columns.Contains(header));
        }

        /// <summary>
        /// False when the column is missing or any cell is DBNull. Otherwise each value's text must
        /// parse as the expected int, double, DateTime or bool, using the current culture; any
        /// other type accepts every value. An empty table passes, and "12.5" passes for double but
        /// not for int.
        /// </summary>
        public static bool ValidateColumnValues(DataTable dataTable, string columnName, Type expectedType)
        {
            if (!dataTable.Columns.Contains(columnName))
                return false;

            return dataTable.AsEnumerable().All(row =>
            {
                var value = row[columnName];
                if (value == DBNull.Value)
                    return false;

                return expectedType switch
                {
                    Type t when t == typeof(int) => int.TryParse(value.ToString(), out _),
                    Type t when t == typeof(double) => double.TryParse(value.ToString(), out _),
                    Type t when t == typeof(DateTime) => DateTime.TryParse(value.ToString(), out _),
                    Type t when t == typeof(bool) => bool.TryParse(value.ToString(), out _),
                    _ => true
                };
            });
        }

        /// <summary>
        /// Marks a department budget as authorized (IsAuthorized = 1) and returns the helper's
        /// result.
        /// </summary>
        public bool UpdateAproveBudget(BudgetedAccounts item)
        {
            string query = "update CTRA_DepartmentAffectableBudget set IsAuthorized = @estate WHERE IdDepartmentBudget = @IdDepartmentBudget";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@estate", 1), new SqlParameter("@IdDepartmentBudget", item.IdDepartmentBudget) };
            bool rows = DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            return rows;
        }
        /// <summary>
        /// Sets IsAuthorized to 0 and stores the rejection comment. The helper's result is not
        /// used, so the method returns true whenever no exception escapes.
        /// </summary>
        public bool UpdateDesaproveBudget(BudgetedAccounts item)
        {
            string query = "update CTRA_DepartmentAffectableBudget set IsAuthorized = @estate, AuthorizedCommentary = @comentario WHERE IdDepartmentBudget = @IdDepartmentBudget";
            SqlParameter[] param = new SqlParameter[] { new SqlParameter("@estate", SqlDbType.BigInt){ Value = 0 }, new SqlParameter("@IdDepartmentBudget", item.IdDepartmentBudget), new SqlParameter("@comentario", item.Commentary) };
            DatabaseHelper.SqlExecuteNonQuery(query, param, _RenveMexConnectionString, "text");
            return true;
        }
        /// <summary>
        /// Returns the budgeted accounts that CTRA_LoadBudgetedAccounts produces for a year, a
        /// department name, a business unit and a search text, or null on any exception.
        /// </summary>
        public DataTable LoadBudgetsByAparment(int year, string nameDep, int UnidadNeg, string search = "")
        {
            try
            {

                DataTable dt = new DataTable();
                string _Cnn = ConfigurationManager.ConnectionStrings["RenveMexConnection"].ToString();
                using (SqlConnection connection = new SqlConnection(_Cnn))
                {
                    using (SqlCommand command = new SqlCommand("CTRA_LoadBudgetedAccounts", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        command.Parameters.AddWithValue("@yearExercise", year);
                        command.Parameters.AddWithValue("@NameDepartament", nameDep);
                        command.Parameters.AddWithValue("@unidadNegocio", UnidadNeg);
                        command.Parameters.AddWithValue("@search", search);

                        SqlDataAdapter da = new SqlDataAdapter(command);
                        connection.Open();
                        da.Fill(dt);
                    }
                }
                return dt;
            }
            catch (Exception)
            {

                return null;
            }
        }
    }
}
