using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.v3.Parallelization(Mode = Xunit.Sdk.ParallelMode.None)]

namespace SELNERIO.Tests
{
	// Drives MainForm as a user would: through its controls, with the message loop pumped.
	// Message boxes (forms of their own under Mono) are read and closed; a save dialog is handed
	// to OnFileDialog.
	static class Ui
	{
		public static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
		public static readonly List<string> Messages = new List<string>();
		public static Action<Form> OnFileDialog;
		static readonly HashSet<Form> seen = new HashSet<Form>();
		
		// Opens the main window on a clean data folder.
		public static MainForm Open()
		{
			foreach(string file in Directory.GetFiles(Data, "*.txt", SearchOption.AllDirectories))
			{
				if(!file.Contains("config")) File.Delete(file);
			}
			Messages.Clear();
			MainForm form = new MainForm();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate { HandleDialogs(); };
			timer.Start();
			form.Disposed += delegate { timer.Dispose(); };
			form.Show();
			Application.DoEvents();
			return form;
		}
		
		public static T Get<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls[name];
		}
		
		static void HandleDialogs()
		{
			foreach(Form f in new System.Collections.ArrayList(Application.OpenForms))
			{
				if(f is MainForm || !f.Visible || seen.Contains(f)) continue;
				seen.Add(f);
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				if(text != null)
				{
					Messages.Add((string)text.GetValue(f));
					f.BeginInvoke(new MethodInvoker(f.Close));
				}
				else
				{
					OnFileDialog(f);
				}
			}
		}
		
		public static void PumpUntil(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(30);
			while(!done())
			{
				Assert.True(DateTime.Now < end, "timed out");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}
		
		// Presses 抓取链接 and waits for the message that ends the crawl.
		public static void Crawl(MainForm form)
		{
			int count = Messages.Count;
			Get<Button>(form, "btnGetUrl").PerformClick();
			PumpUntil(() => Messages.Count > count);
		}
	}
}
