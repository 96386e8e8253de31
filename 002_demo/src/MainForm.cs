/*
 * Runs a one-click demo: a button creates an analyzer add-on, subscribes to its log events, loads
 * the URL typed into the text box and waits for it. Traffic is recorded only between Resume and
 * Pause. Afterwards the recorded log is summarised into infoTextBox: load time, bytes received,
 * error count and entry count. A filtered count is then read and the filter removed. Event
 * handlers write each new or updated entry's URL into eventTextBox while the page loads.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace demo
{
	/// <summary>
	/// Main window of the demo.
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button runDemoButton;
		private System.Windows.Forms.TextBox urlTextBox;
		private System.Windows.Forms.TextBox infoTextBox;
		private System.Windows.Forms.TextBox eventTextBox;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.runDemoButton = new System.Windows.Forms.Button();
			this.urlTextBox = new System.Windows.Forms.TextBox();
			this.infoTextBox = new System.Windows.Forms.TextBox();
			this.eventTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// runDemoButton
			// 
			this.runDemoButton.Location = new System.Drawing.Point(8, 8);
			this.runDemoButton.Name = "runDemoButton";
			this.runDemoButton.Size = new System.Drawing.Size(75, 23);
			this.runDemoButton.TabIndex = 0;
			this.runDemoButton.Text = "Run Demo";
			this.runDemoButton.Click += new System.EventHandler(this.runDemoButton_Click);
			// 
			// urlTextBox
			// 
			this.urlTextBox.Location = new System.Drawing.Point(96, 8);
			this.urlTextBox.Name = "urlTextBox";
			this.urlTextBox.Size = new System.Drawing.Size(240, 21);
			this.urlTextBox.TabIndex = 1;
			this.urlTextBox.Text = "http://www.analyzer-vendor.example";
			// 
			// infoTextBox
			// 
			this.infoTextBox.Location = new System.Drawing.Point(8, 40);
			this.infoTextBox.Multiline = true;
			this.infoTextBox.Name = "infoTextBox";
			this.infoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.infoTextBox.Size = new System.Drawing.Size(456, 144);
			this.infoTextBox.TabIndex = 3;
			this.infoTextBox.WordWrap = false;
			// 
			// eventTextBox
			// 
			this.eventTextBox.Location = new System.Drawing.Point(8, 222);
			this.eventTextBox.Multiline = true;
			this.eventTextBox.Name = "eventTextBox";
			this.eventTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.eventTextBox.Size = new System.Drawing.Size(456, 144);
			this.eventTextBox.TabIndex = 4;
			this.eventTextBox.WordWrap = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 200);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "Log Events:";
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(470, 378);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.eventTextBox);
			this.Controls.Add(this.infoTextBox);
			this.Controls.Add(this.urlTextBox);
			this.Controls.Add(this.runDemoButton);
			this.Name = "MainForm";
			this.Text = "HTTPAnalyzer IE Add-on Edition C# Demo";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new MainForm());
		}

		private void runDemoButton_Click(object sender, System.EventArgs e)
		{
			// Each click builds a fresh analyzer and subscribes both handlers before navigating,
			// so events raised during that navigation reach eventTextBox.
			IEHTTPAnalyzer.HTTPAnalyzerAddOnClass httpAnalyzer = new IEHTTPAnalyzer.HTTPAnalyzerAddOnClass();
			httpAnalyzer.add_OnNewEntry(new HTTPAnalyzerStd.ILogEvents_OnNewEntryEventHandler(handleOnNewEntryEvent));
			httpAnalyzer.add_OnUpdateEntry(new HTTPAnalyzerStd.ILogEvents_OnUpdateEntryEventHandler(handleOnUpdateEntryEvent));
			MakeAndLogHTTPTraffic(httpAnalyzer);
		}

		private void AddNewLine(string line)
		{
			// The leading line break means the first call leaves an empty first line.
			infoTextBox.AppendText("\r\n" + line);
			// DoEvents lets the text box repaint while the navigation and analysis still hold the
			// UI thread.
			Application.DoEvents();
		}
		private void AddNameValuePair(string name, string value)
		{
			AddNewLine(name + ":     " + value);
		}

		/// <summary>
		/// The span runs from the earliest start to the latest end. For starts 2.0 and 1.5 and ends
		/// 3.0 and 4.0, the result is 4.0 - 1.5 = 2.5. An empty log returns 0.
		/// </summary>
		private double GetLoadPageTime(HTTPAnalyzer.ILog log)
		{
			double minTime = 0.0;
			double maxTime = 0.0;
			foreach (HTTPAnalyzer.ILogEntry entry in log)
			{
				// A minTime of 0.0 marks "not set yet", so the first entry always seeds it.
				if (entry.TimeStartSecs < minTime || minTime == 0.0)
				{
					minTime = entry.TimeStartSecs;
				}
				if (entry.TimeEndSecs > maxTime)
				{
					maxTime = entry.TimeEndSecs;
				}
			}

			return maxTime - minTime;
		}

		private int GetNumberOfErrors(HTTPAnalyzer.ILog log)
		{
			int numError = 0;
			foreach (HTTPAnalyzer.ILogEntry entry in log)
			{
				// An entry that meets both conditions is still counted once.
				if ( entry.HTTPStatusCode >= 400 || entry.HasError )
					numError++;
			}

			return numError;
		}

		private int GetTotalBytesReceived(HTTPAnalyzer.ILog log)
		{
			int totalBytesReceived = 0;
			foreach (HTTPAnalyzer.ILogEntry entry in log)
			{
				// Non-positive byte counts are skipped rather than subtracted.
				if ( entry.BytesReceived > 0 )
					totalBytesReceived += entry.BytesReceived;
			}

			return totalBytesReceived;
		}

		private void AnalyzerHTTPLog(HTTPAnalyzer.IHTTPAnalyzer httpAnalyzer)
		{
			AddNameValuePair("Total Time of load the webpage", GetLoadPageTime(httpAnalyzer.Log).ToString()+"sec.");
			AddNameValuePair("Total Bytes received", GetTotalBytesReceived(httpAnalyzer.Log).ToString());
			AddNameValuePair("Number of errors (hasError or HTTPStatusCode>=400)", GetNumberOfErrors(httpAnalyzer.Log).ToString());
			AddNameValuePair("Total file received", httpAnalyzer.Log.Count.ToString());
		}

		private void MakeAndLogHTTPTraffic(IEHTTPAnalyzer.IHTTPAnalyzerAddOn httpAnalyzer)
		{
			//if the HTTPAnalyzer is paused,resume it,listen the HTTP traffic
			if (httpAnalyzer.IsPaused)
			{
				// Pause is called after navigation, so the log stops growing before the statistics
				// read it.
				httpAnalyzer.Resume();
			}

			//send HTTP traffic
			httpAnalyzer.NavigateAndWait(urlTextBox.Text, -1);

			//stop listen/record HTTP traffic
			httpAnalyzer.Pause();

			//analyzer traffic
			AddNewLine("");
			AnalyzerHTTPLog(httpAnalyzer);

			//set filter
			AddNewLine("");
			AddNewLine("setFilter \"Content-type is text-html.flt\" ");

			httpAnalyzer.SetFilter(@"filter\06.Content-type is text-html.flt");

			// FilteredCount is read while the filter is active; ClearFilter then restores the
			// unfiltered view.
			AddNewLine("Total text/html file received:          " + httpAnalyzer.Log.FilteredCount);

			//clear filter
			httpAnalyzer.ClearFilter();
		}

		private void handleOnNewEntryEvent(HTTPAnalyzer.ILogEntry logEntry, ref bool DiscardIt) 
		{
			// DiscardIt is left unchanged, so the entry stays in the log.
			eventTextBox.AppendText("\r\nOnNewEntry:" + logEntry.URL);
			Application.DoEvents();
		}

		private void handleOnUpdateEntryEvent(HTTPAnalyzer.ILogEntry logEntry) 
		{
			eventTextBox.AppendText("\r\nOnUpdateEntry:" + logEntry.URL);
			Application.DoEvents();
		}

		private void MainForm_Load(object sender, System.EventArgs e)
		{

		}
	}
}
