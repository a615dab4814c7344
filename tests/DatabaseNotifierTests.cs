/*
 * Runs DatabaseNotifier against the configured database, with a Provider key prefixed as an OLE DB
 * string needs. xUnit builds a new instance, and so a new notifier and event list, for every test.
 * Events are added and counted under a lock because the handler may run on another thread, and
 * each test calls timer1_Stop so no repeated call outlives it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Threading;
using InteroperCL;
using Xunit;

public class DatabaseNotifierTests
{
    readonly DatabaseNotifier n = new DatabaseNotifier();
    readonly List<KeyValuePair<string, bool>> events = new List<KeyValuePair<string, bool>>();

    public DatabaseNotifierTests()
    {
        n.Connect = "Provider=SQLOLEDB;" + ConfigurationManager.ConnectionStrings["InteroperCL.Properties.Settings.ConnectionStringMinelia"].ConnectionString;
        n.IsCompleted += (source, respStr, isComplete) => { lock (events) events.Add(new KeyValuePair<string, bool>(respStr, isComplete)); };
    }

    /// <summary>
    /// Polls every 100 ms for about 10 seconds at most and returns the count even when it falls
    /// short, so the assertion shows the actual number.
    /// </summary>
    int Completed(int atLeast)
    {
        for (int i = 0; i < 100 && Count() < atLeast; i++)
            Thread.Sleep(100);
        return Count();
    }

    int Count() { lock (events) return events.Count(e => e.Value); }

    [Fact]
    public void CallDbHandsBackRowsAsXml()
    {
        n.Connect += ";Pooling=false"; // the first call is still connecting when the second starts
        n.CallDb("test", "12345");
        n.CallDb("test", "12345");
        Assert.Equal(2, Completed(2));
        n.timer1_Stop();
        // The first event raised carries an empty string and false, ahead of any completion.
        Assert.Equal(new KeyValuePair<string, bool>("", false), events[0]);
        Assert.All(events.Where(e => e.Value), e => Assert.Equal(n.RespStr, e.Key));
        Assert.Contains("<xs:schema", n.RespStr);
        Assert.Contains("<name>Bolt</name>", n.RespStr);
        Assert.Contains("<name>Nut</name>", n.RespStr);
        Assert.DoesNotContain("Washer", n.RespStr);
        Assert.Equal(new object[] { "Bolt", "Nut" }, n.DataT.Tables[0].Rows.Cast<System.Data.DataRow>().Select(r => r["name"]));
    }

    [Fact]
    public void RefusedCallSetsErrorAndStillCompletes()
    {
        n.CallDb("nosuch", "12345");
        Assert.Equal(1, Completed(1));
        n.timer1_Stop();
        Assert.StartsWith("Error: ", n.Error);
        Assert.Contains("nosuch", n.Error);

        // a database that can't be reached
        n.Connect = "Provider=SQLOLEDB;Data Source=127.0.0.1,1;User ID=sa;Password=sa;Connect Timeout=1";
        // The completion count carries over from the refused call, so two completions are now
        // awaited, and clearing Error makes the check see only this call's result.
        n.Error = "";
        n.CallDb("test", "12345");
        Assert.Equal(2, Completed(2));
        n.timer1_Stop();
        Assert.StartsWith("Error: ", n.Error);
    }

    [Fact]
    public void TimerRepeatsCallUntilStopped()
    {
        // With a 200 ms interval the call repeats. After the stop, the count is taken once
        // in-flight work settles, and it must not grow over the next 1.5 seconds.
        n.Timer1_Interval = 200;
        n.CallDb("test", "12345");
        Completed(3);
        n.timer1_Stop();
        Thread.Sleep(500); // a call already under way still completes
        int stopped = Count();
        Thread.Sleep(1500);
        Assert.True(stopped >= 3);
        Assert.Equal(stopped, Count());
    }
}
