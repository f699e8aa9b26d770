/*
 * Checks how rows from an earlier crawl are marked, hidden and exported. OpenWithHistory crawls
 * twice, so the grid holds history rows followed by new ones. Visible collects the ids of the rows
 * that are shown. Export presses the export button and answers the save dialog through
 * Ui.OnFileDialog, which Ui calls for any open window that is not a message box.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SELNERIO.Tests
{
	public class HistoryExportTests
	{
		// Crawls the first three goods, then all of them: three history rows, then three new ones.
		static MainForm OpenWithHistory()
		{
			MainForm form = Ui.Open();
			Ui.Get<NumericUpDown>(form, "numGoodsLimit").Value = 3;
			Ui.Crawl(form);
			Ui.Get<NumericUpDown>(form, "numGoodsLimit").Value = 100;
			Ui.Crawl(form);
			return form;
		}
		
		static List<string> Visible(MainForm form)
		{
			List<string> ids = new List<string>();
			foreach(DataGridViewRow row in Ui.Get<DataGridView>(form, "dg").Rows)
			{
				if(row.Visible) ids.Add(row.Cells[0].Value.ToString());
			}
			return ids;
		}
		
		static IEnumerable<Control> All(Control parent)
		{
			foreach(Control c in parent.Controls)
			{
				yield return c;
				foreach(Control child in All(c)) yield return child;
			}
		}
		
		// Answers the save dialog with the given file, or cancels it when that is null.
		static void Export(MainForm form, string file)
		{
			Ui.OnFileDialog = dialog =>
			{
				List<Control> controls = new List<Control>(All(dialog));
				foreach(Control c in controls)
				{
					// The dialog's file-name box is found by its pre-filled text T恤, and the path
					// is typed into it before Save is pressed.
					if(c is ComboBox && c.Text == "T恤" && file != null) c.Text = file;
				}
				foreach(Control c in controls)
				{
					if(c is Button && c.Text.Contains(file == null ? "Cancel" : "Save")) ((Button)c).PerformClick();
				}
			};
			int count = Ui.Messages.Count;
			Ui.Get<Button>(form, "btnExport").PerformClick();
			// A cancel shows no message, so only a save is waited for.
			Ui.PumpUntil(() => file == null || Ui.Messages.Count > count);
		}
		
		[Fact]
		public void ExportWritesTheShownLinks()
		{
			string file = Path.Combine(Ui.Data, "export.txt");
			using(MainForm form = OpenWithHistory())
			{
				Export(form, null);
				// Cancelling adds no message, so only the two crawl messages remain.
				Assert.Equal(new[]{"抓取程序已经完成。", "抓取程序已经完成。"}, Ui.Messages);
				Ui.Get<CheckBox>(form, "chkHistory").Checked = false;
				Export(form, file);
				Assert.Equal("T恤保存成功", Ui.Messages[Ui.Messages.Count-1]);
				// With history hidden, only the three new links are written, joined by CRLF with
				// no trailing newline.
				Assert.Equal("http://item.taobao.com/item.htm?id=21004\r\nhttp://item.taobao.com/item.htm?id=21007\r\nhttp://detail.tmall.com/item.htm?id=21008",
					File.ReadAllText(file, Encoding.GetEncoding("gbk")));
			}
		}
		
		[Fact]
		public void HistoryCheckBoxHidesAndShowsHistoryRows()
		{
			using(MainForm form = OpenWithHistory())
			{
				CheckBox chkHistory = Ui.Get<CheckBox>(form, "chkHistory");
				chkHistory.Checked = false;
				Assert.Equal(new[]{"1004", "1007", "1008"}, Visible(form));
				chkHistory.Checked = true;
				Assert.Equal(6, Visible(form).Count);
				chkHistory.Checked = false;
				// Today's links file is renamed by the second; two renames in one second collide.
				System.Threading.Thread.Sleep(1000);
				Ui.Crawl(form);
				// A third crawl finds all six goods in history, so every row is hidden while
				// chkHistory is off.
				Assert.Equal(6, Ui.Get<DataGridView>(form, "dg").Rows.Count);
				Assert.Empty(Visible(form));
			}
		}
	}
}
