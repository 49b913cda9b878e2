using FirebirdSql.Data.FirebirdClient;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace ThunderDuck
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args.Length >= 3)
            {
                var database = args[0];
                var csvName = args[1];
                var sql = args[2];
                var outputFile = csvName + ".csv";
                
                if (File.Exists(outputFile))
                {
                    try
                    {
                        File.Delete(outputFile);
                    }
                    catch
                    {
                    }
                }
                
                if (File.Exists(outputFile))
                {
                    Environment.Exit(0);
                }
                Task.Delay(500);
                using (StreamWriter file = File.AppendText(outputFile))
                {
                    FbConnection c = new FbConnection("User=SYSDBA;Password=masterkey;" + "Database=" + database + ";ServerType=1");
                    FbCommand cmd = new FbCommand(@sql);
                    cmd.CommandType = System.Data.CommandType.Text;
                    FbConnection con = cmd.Connection = c;
                    using (con)
                    {
                        con.Open();
                        using (FbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                object[] values = new object[reader.FieldCount];
                                reader.GetValues(values);
                                file.WriteLine(String.Join(",",values));
                            }
                        }
                    }
                }
            }
        }
    }
}
