// Stand-in for the few System.Data.OleDb types the import pages use to read uploaded workbooks through the Jet
// provider (Mono has no OLE DB): OleDbConnection and OleDbConnectionStringBuilder name the workbook (its
// "data source"), and OleDbDataAdapter answers "select * from [<sheet>$]" by reading that sheet of the .xls or
// .xlsx with ExcelDataReader: the first row gives the column names (a blank one is F<n>, as Jet names it), the
// other rows come as text, an empty cell as DBNull.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace ExcelOleDb
{
    public class OleDbConnectionStringBuilder : DbConnectionStringBuilder
    {
        public string Provider
        {
            get { return ContainsKey("Provider") ? (string)this["Provider"] : ""; }
            set { this["Provider"] = value; }
        }

        public string DataSource
        {
            get { return ContainsKey("Data Source") ? (string)this["Data Source"] : ""; }
            set { this["Data Source"] = value; }
        }
    }

    public class OleDbConnection : IDisposable
    {
        public string FileName;
        public ConnectionState State = ConnectionState.Closed;

        public OleDbConnection(string connectionString)
        {
            FileName = new OleDbConnectionStringBuilder { ConnectionString = connectionString }.DataSource;
        }

        public void Open()
        {
            // A missing workbook throws FileNotFoundException here; the real OleDbConnection
            // reports it through the provider as an OleDbException.
            if (!File.Exists(FileName))
                throw new FileNotFoundException("Could not find file '" + FileName + "'.");
            State = ConnectionState.Open;
        }

        public void Close() { State = ConnectionState.Closed; }

        public void Dispose() { Close(); }
    }

    public class OleDbDataAdapter
    {
        readonly string sheet;
        readonly OleDbConnection connection;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            // The real adapter passes any command text to the provider; this stub accepts only a
            // whole-sheet select and throws NotSupportedException for anything else.
            Match m = Regex.Match(selectCommandText, @"^\s*select\s+\*\s+from\s+\[(.*)\$\]\s*$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException("Only 'select * from [sheet$]' is supported: " + selectCommandText);
            sheet = m.Groups[1].Value;
            connection = selectConnection;
        }

        public int Fill(DataSet dataSet)
        {
            return Fill(dataSet.Tables.Add("Table"));
        }

        public int Fill(DataTable dataTable)
        {
            using (FileStream stream = File.Open(connection.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                    if (!reader.NextResult())
                        throw new InvalidOperationException("'" + sheet + "$' is not a sheet of the workbook.");
                int count = 0;
                DataColumn[] columns = new DataColumn[reader.FieldCount];
                if (reader.Read())
                    for (int i = 0; i < columns.Length; i++)
                    {
                        string name = Text(reader.GetValue(i));
                        if (name == "")
                            name = "F" + (i + 1);
                        columns[i] = dataTable.Columns[name] ?? dataTable.Columns.Add(name, typeof(string));
                    }
                while (reader.Read())
                {
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < columns.Length; i++)
                        if (reader.GetValue(i) != null)
                            row[columns[i]] = Text(reader.GetValue(i));
                    dataTable.Rows.Add(row);
                    count++;
                }
                return count;
            }
        }

        static string Text(object value)
        {
            // Every cell comes back as text, dates as dd/MM/yyyy; Jet instead guesses column types
            // such as numbers and dates.
            if (value is DateTime)
                return ((DateTime)value).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
