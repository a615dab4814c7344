// Does what a COM client does: a stored-procedure call through DatabaseNotifier and one repeat from
// its timer, then AsyncReader's query.
// Usage: mono Example.exe procedure argument [OLE DB connection string]
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using InteroperCL;

class Program
{
    static void Main(string[] args)
    {
        string sql = ConfigurationManager.ConnectionStrings["InteroperCL.Properties.Settings.ConnectionStringMinelia"].ConnectionString;
        DatabaseNotifier n = new DatabaseNotifier();
        n.Connect = args.Length > 2 ? args[2] : "Provider=SQLOLEDB;" + sql;
        n.Timer1_Interval = 1000;
        CountdownEvent done = new CountdownEvent(2);
        n.IsCompleted += (source, respStr, isComplete) =>
        {
            lock (done)
                if (isComplete && !done.IsSet)
                {
                    Console.WriteLine(n.Error != "" ? n.Error : respStr);
                    done.Signal();
                }
        };
        n.CallDb(args[0], args[1]);
        done.Wait();
        n.timer1_Stop();

        // AsyncReader prints its line from its callback: wait for it.
        TextWriter console = Console.Out;
        StringWriter line = new StringWriter();
        Console.SetOut(line);
        AsyncReader.BeginDataBaseCall();
        while (line.ToString() == "")
            Thread.Sleep(100);
        console.Write("AsyncReader: " + line);
    }
}
