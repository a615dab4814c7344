namespace InteroperCL
{
    [global::System.Serializable, global::System.ComponentModel.DesignerCategory("code"), global::System.ComponentModel.ToolboxItem(true), global::System.Xml.Serialization.XmlSchemaProvider("GetTypedDataSetSchema"), global::System.Xml.Serialization.XmlRoot("DataSet1"), global::System.ComponentModel.Design.HelpKeyword("vs.data.DataSet"), global::System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class DataSet1 : global::System.Data.DataSet
    {
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        [global::System.Diagnostics.DebuggerNonUserCode]
        public DataSet1()
            : base()
        {
            base.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler value = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += value;
            base.Relations.CollectionChanged += value;
            base.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected DataSet1(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context, false)
        {
            if (!(this.IsBinarySerialized(info, context)))
            {
                string s = (string)info.GetValue("XmlSchema", typeof(string));
                if (this.DetermineSchemaSerializationMode(info, context) == System.Data.SchemaSerializationMode.IncludeSchema)
                {
                    System.Data.DataSet dataSet = new System.Data.DataSet();
                    dataSet.ReadXmlSchema(new System.Xml.XmlTextReader(new System.IO.StringReader(s)));
                    this.DataSetName = dataSet.DataSetName;
                    this.Prefix = dataSet.Prefix;
                    this.Namespace = dataSet.Namespace;
                    this.Locale = dataSet.Locale;
                    this.CaseSensitive = dataSet.CaseSensitive;
                    this.EnforceConstraints = dataSet.EnforceConstraints;
                    this.Merge(dataSet, false, System.Data.MissingSchemaAction.Add);
                    this.InitVars();
                }
                else
                {
                    this.ReadXmlSchema(new System.Xml.XmlTextReader(new System.IO.StringReader(s)));
                }
                this.GetSerializationData(info, context);
                global::System.ComponentModel.CollectionChangeEventHandler value = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                base.Tables.CollectionChanged += value;
                this.Relations.CollectionChanged += value;
            }
            else
            {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler value2 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += value2;
                this.Relations.CollectionChanged += value2;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode, global::System.ComponentModel.Browsable(true), global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode
        {
            get
            {
                return this._schemaSerializationMode;
            }
            set
            {
                this._schemaSerializationMode = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode, global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public new global::System.Data.DataTableCollection Tables
        {
            get
            {
                return base.Tables;
            }
        }

        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden), global::System.Diagnostics.DebuggerNonUserCode]
        public new global::System.Data.DataRelationCollection Relations
        {
            get
            {
                return base.Relations;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected override void InitializeDerivedDataSet()
        {
            base.BeginInit();
            this.InitClass();
            base.EndInit();
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public override global::System.Data.DataSet Clone()
        {
            DataSet1 dataSet = (DataSet1)base.Clone();
            dataSet.InitVars();
            dataSet.SchemaSerializationMode = this.SchemaSerializationMode;
            return dataSet;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader)
        {
            if (this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)
            {
                global::System.Data.DataSet dataSet;
                this.Reset();
                dataSet = new global::System.Data.DataSet();
                dataSet.ReadXml(reader);
                this.DataSetName = dataSet.DataSetName;
                this.Prefix = dataSet.Prefix;
                this.Namespace = dataSet.Namespace;
                this.Locale = dataSet.Locale;
                this.CaseSensitive = dataSet.CaseSensitive;
                this.EnforceConstraints = dataSet.EnforceConstraints;
                this.Merge(dataSet, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();

            }
            else
            {
                this.ReadXml(reader);
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable()
        {
            global::System.IO.MemoryStream memoryStream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(memoryStream, null));
            memoryStream.Position = 0L;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(memoryStream), null);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal void InitVars()
        {
            InitVars(true);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal void InitVars(bool initTable)
        {
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        private void InitClass()
        {
            this.DataSetName = "DataSet1";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/DataSet1.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e)
        {
            if (e.Action == System.ComponentModel.CollectionChangeAction.Remove)
            {
                this.InitVars();
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs)
        {
            DataSet1 dataSet = new DataSet1();
            global::System.Xml.Schema.XmlSchemaComplexType xmlSchemaComplexType = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence xmlSchemaSequence = new global::System.Xml.Schema.XmlSchemaSequence();
            xs.Add(dataSet.GetSchemaSerializable());
            global::System.Xml.Schema.XmlSchemaAny x = new global::System.Xml.Schema.XmlSchemaAny();
            x.Namespace = dataSet.Namespace;
            xmlSchemaSequence.Items.Add(x);
            xmlSchemaComplexType.Particle = xmlSchemaSequence;
            return xmlSchemaComplexType;
        }
    }

}

namespace InteroperCL.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static global::InteroperCL.Properties.Settings defaultInstance = (global::InteroperCL.Properties.Settings)global::System.Configuration.SettingsBase.Synchronized(new global::InteroperCL.Properties.Settings());

        public static global::InteroperCL.Properties.Settings Default
        {
            get
            {
                return Settings.defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSetting, global::System.Diagnostics.DebuggerNonUserCode, global::System.Configuration.DefaultSettingValue("Provider=VFPOLEDB.1;Data Source=D:\\MOJ\\minelia2006\\DATA\\minelia.dbc;Collating Sequence=MACHINE"), global::System.Configuration.SpecialSetting(global::System.Configuration.SpecialSetting.ConnectionString)]
        public string ConnectionStringMinelia
        {
            get
            {
                return (string)this["ConnectionStringMinelia"];
            }
        }

    }
}
