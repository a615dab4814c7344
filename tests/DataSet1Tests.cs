/*
 * Builds a DataSet1 with one Article table and one row, and checks that XmlSerializer and
 * BinaryFormatter round trips keep its name, namespace and data. It also checks that Clone still
 * yields a DataSet1.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using InteroperCL;
using Xunit;

public class DataSet1Tests
{
    [Fact]
    public void SerializesWholeAndClones()
    {
        DataSet1 ds = new DataSet1();
        ds.Tables.Add("Article").Columns.Add("Name");
        ds.Tables["Article"].Rows.Add("Bolt");

        XmlSerializer xs = new XmlSerializer(typeof(DataSet1));
        StringWriter sw = new StringWriter();
        xs.Serialize(sw, ds);
        DataSet1 back = (DataSet1)xs.Deserialize(new StringReader(sw.ToString()));
        Assert.Equal("DataSet1", back.DataSetName);
        Assert.Equal("http://tempuri.org/DataSet1.xsd", back.Namespace);
        Assert.Equal("Bolt", back.Tables["Article"].Rows[0]["Name"]);

        MemoryStream ms = new MemoryStream();
        new BinaryFormatter().Serialize(ms, ds);
        // Rewinds the stream so deserialization reads from the start.
        ms.Position = 0;
        DataSet1 bin = (DataSet1)new BinaryFormatter().Deserialize(ms);
        Assert.Equal("Bolt", bin.Tables["Article"].Rows[0]["Name"]);
        Assert.Equal("http://tempuri.org/DataSet1.xsd", bin.Namespace);

        // DataSet.Clone copies the schema but not the rows, so the clone is checked only for the
        // table's presence.
        DataSet1 clone = Assert.IsType<DataSet1>(ds.Clone());
        Assert.Equal("DataSet1", clone.DataSetName);
        Assert.NotNull(clone.Tables["Article"]);
    }
}
