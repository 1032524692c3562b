/*
 * Reads, adds and updates rows of the MySQL Notify_SmsPagoProductores table, which holds messages
 * with a destination phone, a status and optional error text. Insert stores a row with whatever
 * Status the caller sets, and GetAll returns only rows whose Status equals StatusMessage.Pending.
 * Update sets a row's status and error text by id, so a row drops out of GetAll once Update gives
 * it another status. Each method opens and disposes its own connection. None of them catches
 * exceptions, so connection, SQL and missing-row errors reach the caller.
 */
using Logic.Models.Acopio;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;

namespace Logic.Managers.Gathering
{
    public class ACO_WebNotificationsManager
    {
        /// <summary>
        /// Read from appSettings, not from the connectionStrings section, once per type
        /// initialisation.
        /// </summary>
        private static readonly string _HostingConnectionString = System.Configuration.ConfigurationManager.AppSettings["AEWebConnection"].ToString();

        public List<Notify_SmsPagoProductores> GetAll()
        {
            List<Notify_SmsPagoProductores> list = new List<Notify_SmsPagoProductores>();
            using (MySqlConnection conn = new MySqlConnection(_HostingConnectionString))
            {
                conn.Open();
                // The Pending value is an enum constant interpolated into the SQL text, so no
                // caller input reaches the query string.
                string query = $"SELECT IdSmsPagoProductores, Id_Usuario, Phone_Dest, Message, Status, ErrorDelivery FROM Notify_SmsPagoProductores WHERE Status = {(int)StatusMessage.Pending}";  // Query to read data from the Notify_Sms table
                using (MySqlCommand cmd = new MySqlCommand(query, conn))
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Phone_Dest and Message are read with GetString, which throws on a
                        // database NULL; only ErrorDelivery is checked first and mapped to null.
                        Notify_SmsPagoProductores sms = new Notify_SmsPagoProductores
                        {
                            IdSmsPagoProductores = reader.GetInt32("IdSmsPagoProductores"),
                            Id_Usuario = reader.GetInt32("Id_Usuario"),
                            Phone_Dest = reader.GetString("Phone_Dest"),
                            Message = reader.GetString("Message"),
                            Status = reader.GetInt32("Status"),
                            ErrorDelivery = reader.IsDBNull(reader.GetOrdinal("ErrorDelivery")) ? null : reader.GetString("ErrorDelivery")
                        };
                        list.Add(sms);
                    }
                }
            }
            return list;
        }

        public void Insert(Notify_SmsPagoProductores sms)
        {
            using (MySqlConnection conn = new MySqlConnection(_HostingConnectionString))
            {
                conn.Open();
                string query = @"INSERT INTO Notify_SmsPagoProductores 
                             (Id_Usuario, Phone_Dest, Message, Status, ErrorDelivery) 
                             VALUES 
                             (@Id_Usuario, @Phone_Dest, @Message, @Status, @ErrorDelivery)";

                using (MySqlCommand cmd = new MySqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@Id_Usuario", sms.Id_Usuario);
                    cmd.Parameters.AddWithValue("@Phone_Dest", sms.Phone_Dest);
                    cmd.Parameters.AddWithValue("@Message", sms.Message);
                    cmd.Parameters.AddWithValue("@Status", sms.Status);
                    // A null ErrorDelivery is sent as DBNull.Value, so the column gets SQL NULL.
                    cmd.Parameters.AddWithValue("@ErrorDelivery", sms.ErrorDelivery ?? (object)DBNull.Value);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// With the default errorDelivery, the column is set to an empty string rather than NULL.
        /// GetAll later returns "" for that row instead of null.
        /// </summary>
        public void Update(int idSmsPagoProductores, int status, string errorDelivery = "")
        {
            using (MySqlConnection conn = new MySqlConnection(_HostingConnectionString))
            {
                conn.Open();
                string query = @"UPDATE Notify_SmsPagoProductores 
                             SET Status = @Status,
                             ErrorDelivery = @ErrorDelivery
                             WHERE IdSmsPagoProductores = @IdSmsPagoProductores";
                using (MySqlCommand cmd = new MySqlCommand(query, conn))
                {
                    cmd.Parameters.AddWithValue("@Status", status);
                    cmd.Parameters.AddWithValue("@IdSmsPagoProductores", idSmsPagoProductores);
                    cmd.Parameters.AddWithValue("@ErrorDelivery", errorDelivery);

                    int rowsAffected = cmd.ExecuteNonQuery();
                    // Zero affected rows is treated as an unknown id and raised as an exception,
                    // so marking a row that no longer exists fails loudly rather than silently.
                    if (rowsAffected == 0)
                    {
                        throw new Exception("No rows were updated. The ID might not exist.");
                    }
                }
            }
        }

    }
}
