/*
 * Runs a stored procedure through OLE DB on a background thread and hands the result set to COM
 * clients as XML text through the IsCompleted event. CallDb stores the procedure name and
 * argument, raises IsCompleted with isComplete false, enables a repeating timer and starts an
 * asynchronous delegate. That delegate opens the connection and builds the command.
 * EndDatabaseCall then runs the reader, fills the shared table and writes RespStr. Each timer tick
 * repeats the last call until timer1_Stop disables the timer.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;

namespace InteroperCL
{
	/// <summary>
	/// The class interface is AutoDual, and MyEvents is the source interface, so COM clients
	/// receive IsCompleted as dispatch ID 1.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual), ComSourceInterfaces(typeof(MyEvents)), ProgId("InteroperCL.Class1")]
	public class DatabaseNotifier
	{
		private string _error = "";

		public delegate void FormEventHandler(object source, string respStr, bool isComplete);

		public event FormEventHandler IsCompleted;

		private delegate OleDbCommand delReader(string methodName, string name);

		private delReader drinvoke;
		private string _name = "12345678";
		private object _objName;
		private string _methodName = "xxx";
		private string _connect = "";
		private string _respStr = "";
		private DataSet _dataT;
		/// <summary>
		/// ds holds only dt; both are cleared and refilled on every call, so DataT always returns
		/// this same instance.
		/// </summary>
		private DataSet ds = null;
		private DataTable dt = null;
		private System.Timers.Timer timer1;
		private int _timer1_Interval = 10000;

	

		public DatabaseNotifier()
		{
			ds = new System.Data.DataSet();
			dt = new System.Data.DataTable();
			ds.Tables.Add(dt);

			timer1 = new System.Timers.Timer();
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(timer1_Elapsed);
			this.timer1.AutoReset = true;
			this.timer1.Interval = _timer1_Interval;
			this.timer1.Enabled = false;

			OnIsCompleted(this, "", false);
		}

		public void OnIsCompleted(object source, string respStr, bool isComp)
		{
			if (this.IsCompleted != null)
				this.IsCompleted(source, respStr, isComp);
		}

		public void CallDb(string methodName, string name)
		{
			_name = name;
			_methodName = methodName;

			OnIsCompleted(this, "", false);

			// Math.Max keeps Interval at 1 or more, because Timer rejects zero or negative values;
			// anything below 10 then becomes 10000 ms, e.g. Timer1_Interval = 5 gives 10000.
			timer1.Interval = Math.Max(_timer1_Interval, 1);
			if (timer1.Interval < 10)
				timer1.Interval = 10000;

			timer1.Enabled = true;
			drinvoke = new delReader(this.DataBaseCall);


			drinvoke.BeginInvoke(methodName, name, new System.AsyncCallback(this.EndDatabaseCall), drinvoke);
		}

		/// <summary>
		/// Runs on a thread-pool thread and returns the command with its connection still open;
		/// EndDatabaseCall closes it. Connect must be set first.
		/// </summary>
		OleDbCommand DataBaseCall(string methodName, string name)
		{
			OleDbConnection xConnection = new OleDbConnection(this.Connect);
			xConnection.Open();
			OleDbCommand command = new OleDbCommand();
			command.Connection = xConnection;
			command.CommandText = methodName;
			command.Parameters.AddWithValue("@name", name);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		void EndDatabaseCall(IAsyncResult result)
		{
			OleDbCommand xcommand = null;

			try
			{
				// the delegate that began this call: a later CallDb replaces drinvoke
				xcommand = ((delReader)result.AsyncState).EndInvoke(result);
				OleDbDataReader dr = xcommand.ExecuteReader();

				// A timer tick can start a new call before the previous one finishes, so the lock
				// keeps two callbacks from filling the table and result string at once.
				lock (ds)
				{
					ds.Clear();
					dt.Clear();
					dt.Load(dr, LoadOption.OverwriteChanges);
					_dataT = ds;

					MemoryStream st = new MemoryStream();
					ds.WriteXml(st, XmlWriteMode.WriteSchema);
					st.Position = 0;
					byte[] bytes = new byte[st.Length];
					st.Read(bytes, 0, bytes.Length);
					st.Close();
					st.Dispose();
					_respStr = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
					_error = "";
				}
			}
			catch(Exception err)
			{
				_error = "Error: " + err.Message;
				_respStr = "";
			}
			finally
			{
				// If DataBaseCall threw, EndInvoke rethrows, xcommand stays null and there is no
				// connection to close here.
				if (xcommand != null)
				{
					xcommand.Connection.Close();
					xcommand.Connection.Dispose();
					xcommand.Dispose();
				}
				Thread.Sleep(50);

				// Always raised with true, even after a failure; callers tell the two apart by an
				// empty RespStr and a non-empty Error. It runs on the callback thread.
				OnIsCompleted(this, _respStr, true);
			}
		}

		public void timer1_Stop()
		{
			lock (timer1)
				timer1.Enabled = false;
		}
		private void timer1_Elapsed(object sender, ElapsedEventArgs e)
		{
			// CallDb turns the timer on: not once it has been stopped
			lock (timer1)
				if (timer1.Enabled)
					CallDb(this._methodName, this._name);
			Thread.Sleep(300);

		}

		public int Timer1_Interval
		{
			get { return _timer1_Interval; }
			set { _timer1_Interval = value; }
		}

		public object ObjName
		{
			get { return _objName; }
			set { _objName = value; }
		}

		public string RespStr
		{
			get { return _respStr; }
			set { _respStr = value; }
		}

		public DataSet DataT
		{
			get { return _dataT; }
			set { _dataT = value; }
		}


		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public string MethodName
		{
			get { return _methodName; }
			set { _methodName = value; }
		}

		public string Error
		{
			get { return _error; }
			set { _error = value; }
		}

		public string Connect
		{
			get { return _connect; }
			set { _connect = value; }
		}

	}
}
