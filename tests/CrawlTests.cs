/*
 * Runs the crawl of one category end to end through MainForm's controls against the stub web
 * server. The tests check the grid rows, the GBK history file and today's links file under the
 * data folder, the goods and retry limits, failure messages, and stopping the worker thread. Each
 * test opens a fresh form with Ui.Open, which deletes earlier non-config text files. Ui.Crawl then
 * waits for the message box that ends the crawl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SELNERIO.Tests
{
	public class CrawlTests
	{
		/// <summary>
		/// This base name is shared by the history file and by today's dated links file for this
		/// category path.
		/// </summary>
		const string History = "1_txu_女装_上衣_T恤";
		/// <summary>
		/// History files are read and written as GBK; reading them in any other encoding would
		/// garble the Chinese titles.
		/// </summary>
		static readonly Encoding Gbk = Encoding.GetEncoding("gbk");
		
		static List<string> Rows(MainForm form)
		{
			List<string> rows = new List<string>();
			foreach(DataGridViewRow row in Ui.Get<DataGridView>(form, "dg").Rows)
			{
				// Each row is reduced to id, title and link joined by spaces, which is the form
				// the assertions compare.
				rows.Add(row.Cells[0].Value+" "+row.Cells[1].Value+" "+row.Cells[2].Value);
			}
			return rows;
		}
		
		static string Today
		{
			get { return Path.Combine(Ui.Data, "goods_url", History+"_"+DateTime.Now.ToString("yyyy-MM-dd")+".txt"); }
		}
		
		[Fact]
		public void CrawlListsSavesAndLogsEachGoods()
		{
			using(MainForm form = Ui.Open())
			{
				Ui.Get<ComboBox>(form, "drpCata3").SelectedIndex = 0;
				Ui.Crawl(form);
				Assert.Equal(new[]{"抓取程序已经完成。"}, Ui.Messages);
				// Goods 1005 and 1006 from the stub's catalog of eight produce no rows, so six are
				// listed.
				Assert.Equal(new[]{
					"1001 纯棉短袖T恤 http://item.taobao.com/item.htm?id=21001",
					"1002 宽松印花T恤 http://detail.tmall.com/item.htm?id=21002",
					"1003 条纹圆领T恤 http://store.example.com/goods/21003.html",
					"1004 韩版长款T恤 http://item.taobao.com/item.htm?id=21004",
					"1007 V领打底T恤 http://item.taobao.com/item.htm?id=21007",
					"1008 情侣T恤 http://detail.tmall.com/item.htm?id=21008"}, Rows(form));
				string[] history = File.ReadAllLines(Path.Combine(Ui.Data, History+".txt"), Gbk);
				Assert.Equal(6, history.Length);
				Assert.Equal("1003\t条纹圆领T恤\thttp://store.example.com/goods/21003.html", history[2]);
				// Today's file holds only links, one per line in grid order, so index 3 is goods
				// 1004.
				Assert.Equal("http://item.taobao.com/item.htm?id=21004", File.ReadAllLines(Today)[3]);
				Assert.True(Ui.Get<Button>(form, "btnGetUrl").Enabled);
				Assert.False(Ui.Get<Button>(form, "btnStop").Enabled);
			}
		}
		
		[Fact]
		public void CrawlEndsAtAnEmptyPageThoughTheTotalIsNotReached()
		{
			using(MainForm form = Ui.Open())
			{
				Ui.Get<ComboBox>(form, "drpCata3").SelectedIndex = 1;
				Ui.Crawl(form);
				Assert.Equal(new[]{"抓取程序已经完成。"}, Ui.Messages);
				Assert.Equal(2, Rows(form).Count);
			}
		}
		
		[Fact]
		public void SecondCrawlShowsHistoryWithStoredLinks()
		{
			using(MainForm form = Ui.Open())
			{
				Ui.Crawl(form);
				string file = Path.Combine(Ui.Data, History+".txt");
				// Changing a stored link shows whether the second crawl takes links from history
				// instead of fetching them again.
				File.WriteAllText(file, File.ReadAllText(file, Gbk).Replace("id=21001", "id=99999"), Gbk);
				string before = File.ReadAllText(file, Gbk);
				Ui.Crawl(form);
				List<string> rows = Rows(form);
				Assert.Equal(6, rows.Count);
				Assert.Equal("1001 [历史记录]纯棉短袖T恤 http://item.taobao.com/item.htm?id=99999", rows[0]);
				Assert.All(rows, row => Assert.Contains("[历史记录]", row));
				// The second crawl leaves history unchanged and moves today's links file to a
				// time-stamped name, which the ?? wildcards match.
				Assert.Equal(before, File.ReadAllText(file, Gbk));
				Assert.False(File.Exists(Today));
				Assert.Single(Directory.GetFiles(Path.Combine(Ui.Data, "goods_url"), History+"_"+DateTime.Now.ToString("yyyy-MM-dd")+" ??.??.??.txt"));
			}
		}
		
		[Fact]
		public void LimitEndsTheCrawlAndFailedGoodsAreRetriedAndCounted()
		{
			using(MainForm form = Ui.Open())
			{
				// Goods without a row still count toward the limit of 6, so the crawl stops after
				// 1001 to 1006 and 1007 is never listed. Goods 1006 is tried twice, with one log
				// line per try.
				Ui.Get<NumericUpDown>(form, "numGoodsLimit").Value = 6;
				Ui.Get<NumericUpDown>(form, "numRetryLimit").Value = 2;
				Ui.Crawl(form);
				Assert.Equal(4, Rows(form).Count);
				Assert.StartsWith("1004 ", Rows(form)[3]);
				string[] log = File.ReadAllText(Path.Combine(Ui.Data, "log", DateTime.Now.ToString("yyyy-MM-dd")+".txt")).Split(new[]{"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				Assert.Equal(2, log.Length);
				Assert.All(log, line => Assert.Contains(" 1006 无购买链接T恤 ", line));
			}
		}
		
		[Fact]
		public void CatalogFailureShowsTheErrorAfterTheRetries()
		{
			using(MainForm form = Ui.Open())
			{
				Ui.Get<NumericUpDown>(form, "numRetryLimit").Value = 2;
				// The listener answers every connection with 503, so the connection count equals
				// the retry limit before the error message appears.
				int tries = WebStub.Through("HTTP/1.0 503 Service Unavailable\r\n\r\n", () => Ui.Crawl(form));
				Assert.Equal(2, tries);
				Assert.Single(Ui.Messages);
				Assert.Contains("重试次数：2", Ui.Messages[0]);
				Assert.Empty(Rows(form));
			}
		}
		
		[Fact]
		public void StopEndsTheWorkerThread()
		{
			using(MainForm form = Ui.Open())
			{
				// With a null reply the listener accepts connections but never answers, so the
				// worker blocks on its request until Stop ends it.
				WebStub.Through(null, delegate
				{
					Ui.Get<Button>(form, "btnGetUrl").PerformClick();
					// The worker thread is read from MainForm's private field t so the test can
					// see it is alive and later ends.
					Thread worker = (Thread)typeof(MainForm).GetField("t", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
					Thread.Sleep(300);
					Assert.True(worker.IsAlive);
					Ui.Get<Button>(form, "btnStop").PerformClick();
					Assert.True(worker.Join(5000));
				});
				Assert.True(Ui.Get<Button>(form, "btnGetUrl").Enabled);
				Assert.False(Ui.Get<Button>(form, "btnStop").Enabled);
				// Stopping shows no message box, unlike a crawl that finishes or fails.
				Assert.Empty(Ui.Messages);
			}
		}
	}
}
