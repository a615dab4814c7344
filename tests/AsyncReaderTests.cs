/*
 * Redirects console output, starts AsyncReader.BeginDataBaseCall and polls every 100 ms, for about
 * 10 seconds at most, until something is written. It then restores the console and expects exactly
 * "BoltNut" and one newline.
 */
using System;
using System.IO;
using System.Threading;
using InteroperCL;
using Xunit;

public class AsyncReaderTests
{
    [Fact]
    public void PrintsFirstColumnOfEveryRow()
    {
        StringWriter sw = new StringWriter();
        TextWriter was = Console.Out;
        Console.SetOut(sw);
        try
        {
            AsyncReader.BeginDataBaseCall();
            for (int i = 0; i < 100 && sw.ToString() == ""; i++)
                Thread.Sleep(100);
        }
        finally { Console.SetOut(was); }
        Assert.Equal("BoltNut" + Environment.NewLine, sw.ToString());
    }
}
