/*
 * Runs a configured SQL command asynchronously, then in a callback joins the first column of every
 * row and prints it to the console.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Text;

namespace InteroperCL
{
    /// <summary>
    /// AutoDual and ProgId expose the class to COM clients under that name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("InteroperCL.AsyncReader")]
    public class AsyncReader
    {
        public static void BeginDataBaseCall()
        {
            // Create a new connection and SqlCommand object.
            SqlConnection connection = new SqlConnection(ConfigurationManager.
                ConnectionStrings["InteroperCL.Properties.Settings.ConnectionStringMinelia"].ConnectionString);

            SqlCommand cmd = new SqlCommand("test('12345')", connection);

            // Open the connection before calling BeginExecuteReader.
            connection.Open();

            // Call BeginExecuteReader and supply the callback method and state object.
            try
            {
                // The command is the state object, which is how the callback reaches the reader
                // and connection; on success this method returns with both still open.
                cmd.BeginExecuteReader(new AsyncCallback(EndDatabaseCall), cmd);
            }
            catch
            {
                connection.Dispose();
                cmd.Dispose();
                throw;
            }
        }

        public static void EndDatabaseCall(IAsyncResult result)
        {
            StringBuilder sb_result = new StringBuilder();
            SqlCommand cmd = result.AsyncState as SqlCommand;
            try
            {
                using (SqlDataReader reader = cmd.EndExecuteReader(result))
                {
                    // Call Read before accessing data.
                    while (reader.Read())
                    {
                        // Values are appended without separators, so rows 'ab' and 'c' print as
                        // "abc".
                        sb_result.Append(reader[0]);
                    }


                }
            }
            finally
            {
                // Close the connection when done with it.
                cmd.Connection.Close();
                // Cleanup sits in finally so the connection is released even if EndExecuteReader
                // or Read throws; the possibly empty output is still written.
                cmd.Connection.Dispose();
                cmd.Dispose();
                Console.WriteLine(sb_result);
            }
        }
    }
}
