/*
 * 说明：美丽说商品采集
 */
using System;
#region using
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.Text.RegularExpressions;
#endregion

namespace SELNERIO
{
	public partial class MainForm:Form
	{
		private DataTable dtCata1, dtCata2, dtCata3;
		// 重试次数
		private int RetryTimes = 10;
		// 一个关键词最多获取商品数
		private int maxGetGoods = 10000;
		
		private Thread t = null;
		
		// 历史url保存
		private Hashtable savehash = new Hashtable();
		// 保存的文件名
		private string savefilename = "";
		// 保存最近抓取的url
		private string savelasturls = "";
		
		// 是否显示历史纪录
		private bool showHistory = true;
		
		public MainForm()
		{
			InitializeComponent();
			
		}
		
		#region 界面加载
		// 初始化界面控件值
		void MainForm_Load(object sender, EventArgs e)
		{
			showHistory = this.chkHistory.Checked;
			// Each line is read as GBK, split on tabs and added by position, so the first field
			// fills cata_id and the second fills cata_text. A line with more tab fields than there
			// are columns makes Rows.Add throw, and a missing file throws out of Load.
			string[] c1_lines = File.ReadAllLines(Application.StartupPath + @"\data\config\一级分类.txt", Encoding.GetEncoding("gbk"));
			dtCata1 = new DataTable();
			dtCata1.Columns.Add("cata_id");
			dtCata1.Columns.Add("cata_text");
			for(int i=0; i<c1_lines.Length; i++)
			{
				string[] arr = c1_lines[i].Split('\t');
				dtCata1.Rows.Add(arr);
			}
			
			// Level-two rows carry their parent's level-one cata_id, which is filtered on below,
			// and they are told apart by cata_group, which is also the text drpCata2 shows.
			string[] c2_lines = File.ReadAllLines(Application.StartupPath + @"\data\config\二级分类.txt", Encoding.GetEncoding("gbk"));
			dtCata2 = new DataTable();
			dtCata2.Columns.Add("cata_id");
			dtCata2.Columns.Add("cata_text");
			dtCata2.Columns.Add("cata_group");
			for(int i=0; i<c2_lines.Length; i++)
			{
				string[] arr = c2_lines[i].Split('\t');
				dtCata2.Rows.Add(arr);
			}
			
			// Level-three rows are matched to a level-two row by both cata_id and cata_group;
			// btnGetUrl_Click joins all five fields to build its output file names.
			string[] c3_lines = File.ReadAllLines(Application.StartupPath + @"\data\config\三级分类.txt", Encoding.GetEncoding("gbk"));
			dtCata3 = new DataTable();
			dtCata3.Columns.Add("cata_id");
			dtCata3.Columns.Add("cata_word");
			dtCata3.Columns.Add("cata_text");
			dtCata3.Columns.Add("cata_group");
			dtCata3.Columns.Add("cata_wordtext");
			for(int i=0; i<c3_lines.Length; i++)
			{
				string[] arr = c3_lines[i].Split('\t');
				dtCata3.Rows.Add(arr);
			}
			
			// No ValueMember is set, so SelectedValue returns the bound DataRowView itself, which
			// is why the handlers cast it. Binding raises SelectedValueChanged, which fills the
			// second and third lists in turn.
			drpCata1.DisplayMember = "cata_text";
			drpCata1.DataSource = dtCata1;
			
			try
			{
				// Opens the address in the default browser; any failure is swallowed so the form
				// still finishes loading.
				System.Diagnostics.Process.Start("http://www.linkcollector.example/"); 
			}
			catch{}
		}
		
		// 选择一级分类
		void drpCata1_SelectedValueChanged(object sender, EventArgs e)
		{
			// The guard skips calls made while the list is empty or has no selection yet, which
			// happens during rebinding.
			if(drpCata1.Items.Count>0 && drpCata1.SelectedValue != null)
			{
				drpCata2.DisplayMember = "cata_group";
				DataRowView drvRow = (DataRowView)drpCata1.SelectedValue;
				string cata_id = drvRow["cata_id"].ToString();
				DataView dv = dtCata2.DefaultView;
				// The id is compared unquoted. For example, cata_id 3 gives "cata_id=3". The
				// filter sits on the table's single DefaultView, so each change replaces the
				// previous filter.
				dv.RowFilter = "cata_id="+cata_id;
				drpCata2.DataSource = dv;
				// drpCata3 is refiltered right after drpCata2 is rebound so it follows the new
				// level-two list; the handler ignores its arguments, so passing null is fine.
				drpCata2_SelectedValueChanged(null, null);
			}
		}
		
		// 选择二级分类
		void drpCata2_SelectedValueChanged(object sender, EventArgs e)
		{
			if(drpCata2.Items.Count>0 && drpCata2.SelectedValue != null)
			{
				drpCata3.DisplayMember = "cata_wordtext";
				DataRowView drvRow = (DataRowView)drpCata2.SelectedValue;
				string cata_id = drvRow["cata_id"].ToString();
				string cata_group = drvRow["cata_group"].ToString();
				DataView dv = dtCata3.DefaultView;
				// Both keys must match, and the group is quoted as text. For example, id 3 and
				// group X give "cata_id=3 and cata_group='X'".
				dv.RowFilter = "cata_id="+cata_id+" and cata_group='"+cata_group+"'";
				drpCata3.DataSource = dv;
			}
		}
		#endregion
		
		#region 抓取链接
		void btnGetUrl_Click(object sender, EventArgs e)
		{
			if(drpCata3.Items.Count>0 && drpCata3.SelectedValue != null)
			{
				DataRowView drvRow = (DataRowView)drpCata3.SelectedValue;
				dg.Rows.Clear();
				savehash.Clear();
				// The history file for the whole category is named from all five level-three
				// fields joined by underscores; the second path is a per-day file under goods_url
				// that holds only the links newly found in this run.
				savefilename = Application.StartupPath+"\\data\\"+drvRow["cata_id"].ToString()+"_"+drvRow["cata_word"].ToString()+"_"+drvRow["cata_text"].ToString()+"_"+drvRow["cata_group"].ToString()+"_"+drvRow["cata_wordtext"].ToString()+".txt";
				savelasturls = Application.StartupPath+"\\data\\goods_url\\"+drvRow["cata_id"].ToString()+"_"+drvRow["cata_word"].ToString()+"_"+drvRow["cata_text"].ToString()+"_"+drvRow["cata_group"].ToString()+"_"+drvRow["cata_wordtext"].ToString()+"_"+DateTime.Now.ToString("yyyy-MM-dd")+".txt";
				
				// 加载历史链接
				if(File.Exists(savefilename))
				{
					// History lines are id, title and URL separated by tabs. Lines with fewer than
					// three fields are skipped, and the first line for an id wins. The stored URL
					// is what SaveUrl reuses when that id turns up again.
					string[] lines = File.ReadAllLines(savefilename);
					for(int k=0; k<lines.Length; k++)
					{
						string[] cols = lines[k].Split('\t');
						if(cols.Length>=3 && !savehash.ContainsKey(cols[0]))
						{
							savehash.Add(cols[0], cols[2]);
						}
					}
				}
				
				if(File.Exists(savelasturls))
				{
					// If today's file exists from an earlier run, it is renamed so this run starts
					// a fresh one. A name ending in the date plus ".txt" gets the date plus
					// "HH.mm.ss" instead; dots are used because Windows file names cannot hold
					// colons.
					File.Move(savelasturls, savelasturls.Replace(DateTime.Now.ToString("yyyy-MM-dd")+".txt", DateTime.Now.ToString("yyyy-MM-dd HH.mm.ss")+".txt"));
				}
				
				// The limits are copied into fields on the UI thread before the worker starts,
				// because GetUrl reads only these fields.
				RetryTimes = Convert.ToInt32(numRetryLimit.Value);
				maxGetGoods = Convert.ToInt32(numGoodsLimit.Value);
				
				// A background thread does not keep the process alive after the form closes; the
				// selected row is passed as the start argument.
				t = new Thread(GetUrl);
				t.IsBackground = true;
				t.Start(drvRow);
			}
			
			// btnStop_Click or scanCompleted turns btnGetUrl back on.
			btnGetUrl.Enabled = false;
			btnStop.Enabled = true;
		}
		
		void btnStop_Click(object sender, EventArgs e)
		{
			if(t!=null && t.IsAlive)
			{
				// Abort is attempted up to ten times with every exception swallowed; the buttons
				// are reset whether or not the thread was still running.
				for(int j=0; j<10; j++)
				{
					try
					{
						t.Abort();
					}
					catch{}
				}
			}
			btnStop.Enabled = false;
			btnGetUrl.Enabled = true;
		}
		
		/// <summary>
		/// Runs on the worker thread. It fetches the first catalog page, resolves each listed item
		/// to a final link through up to three page fetches, hands each link to SaveUrl, then
		/// requests the next frame or page until a limit is reached. Completion is passed back to
		/// the UI thread through Invoke.
		/// </summary>
		void GetUrl(object SelectedValue)
		{
			DataRowView drvRow = (DataRowView)SelectedValue;
			
			string cata_id = drvRow["cata_id"].ToString();
			string cata_word = drvRow["cata_word"].ToString();
			// This is computed once. Each request adds the current millisecond to it by string
			// concatenation, so curtime 1000 and millisecond 42 give "_=100042".
			double curtime = Util.ConvertToUnixTimestamp(DateTime.Now);
			
			string url = "";
			string htm = "";
			object objJS = null;
			int totalNum = 0;
			ArrayList tInfo = null;
			
			// 获取首页
			for (int j = 0; j < RetryTimes; j++)
			{
				try {
					url = string.Format("http://www.meilishuo.com/aj/getGoods/catalog?frame=0&page=0&view=1&word={0}&cata_id={1}&section=hot&price=all&_={2}", cata_word, cata_id, curtime + DateTime.Now.Millisecond.ToString());
					htm = RemotePage.GetHtmlByHttpWebRequest(ref url, "utf-8");
					objJS = JSON.JsonDecode(htm);
					
					// The reply must be an object whose "catalog" holds "totalNum" and a "tInfo"
					// array; a missing key or a wrong type throws, which counts as a failed
					// attempt.
					totalNum = Convert.ToInt32(((System.Collections.Hashtable)((System.Collections.Hashtable)objJS)["catalog"])["totalNum"].ToString());
					tInfo = (System.Collections.ArrayList)((System.Collections.Hashtable)((System.Collections.Hashtable)objJS)["catalog"])["tInfo"];
					break;
				} catch (System.Exception ex) {
					// Only the final failed attempt reports the error; the thread then returns
					// without paging.
					if (j == RetryTimes-1) {
						MessageBox.Show("非常抱歉，程序错误。\r\n错误信息："+ex.Message+"\r\n重试次数："+RetryTimes, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}
			}
			
			// The first request already used frame 0 of page 0. Frames then run from 1 to 5 before
			// the page advances, so the order is (1,0)…(5,0), then (0,1).
			int page = 0;
			int frame = 0;
			// Counts every item that was tried, whether it was saved or all its retries failed.
			int countGet = 0; // 记录获取的个数
			
			while(true)
			{
				for(int k=0; k<tInfo.Count; k++)
				{
					// Every successful path ends with break. An exception is logged and the whole
					// chain for that item is restarted, up to RetryTimes attempts.
					for(int retry=0; retry<RetryTimes; retry++)
					{
						string goods_id = "";
						string goods_title = "";
						string goods_url = "";
						string goods_price = "";
						string goods_ref_url = "";
						string twitter_id = "";
						
						try {
							goods_id = ((System.Collections.Hashtable)((System.Collections.Hashtable)tInfo[k])["ginfo"])["goods_id"].ToString();
							goods_title = ((System.Collections.Hashtable)((System.Collections.Hashtable)tInfo[k])["ginfo"])["goods_title"].ToString();
							goods_url = ((System.Collections.Hashtable)((System.Collections.Hashtable)tInfo[k])["ginfo"])["goods_url"].ToString();
							goods_price = ((System.Collections.Hashtable)((System.Collections.Hashtable)tInfo[k])["ginfo"])["goods_price"].ToString();
							goods_ref_url = ((System.Collections.Hashtable)tInfo[k])["url"].ToString();
							twitter_id = ((System.Collections.Hashtable)tInfo[k])["twitter_id"].ToString();
		
							// An id already in the history reuses its stored URL with no network
							// fetch, and SaveUrl marks the row with the history prefix.
							if (savehash.ContainsKey(goods_id))
							{
								SaveUrl(goods_id, goods_title, savehash[goods_id].ToString());
								break; // 本次不用再抓取
							}
							
							
							if(!goods_ref_url.ToLower().StartsWith("http"))
							{
								goods_ref_url = "http://www.meilishuo.com" + goods_ref_url;
							}
							
							string ref_url = goods_ref_url;
							string refer_htm = RemotePage.GetHtmlByHttpWebRequest(ref ref_url, "utf-8");
							// Line breaks are removed so the pattern can match across lines. It
							// captures the href of the anchor whose second span holds the buy
							// label; with no match, Groups[1].Value is an empty string.
							string taobao_url = Regex.Match(refer_htm.Replace("\r", "").Replace("\n", ""), "<a[^>]*href=['\"]?([^'\"]+)['\"]?[^>]*>[^<]*<span[^>]*>[^<]*[^<]*</span>[^<]*<span[^>]*>[^<]*去购买[^<]*</span>[^<]*</a>", RegexOptions.IgnoreCase).Groups[1].Value.ToString();
							
							string go_html = RemotePage.GetHtmlByHttpWebRequest(ref taobao_url, "utf-8");
								
							// The fetched page is expected to call goURL('…'), and the quoted
							// argument becomes the next target.
							string goURL_temp = Regex.Match(go_html.Replace("\r", "").Replace("\n", ""), @"goURL\(['""]([^'""]+)['""]\)", RegexOptions.IgnoreCase).Groups[1].Value.ToString();
							
							// 淘宝商品，直接保存
							if(goURL_temp.ToLower().IndexOf("item.taobao.com")!=-1)
							{
								SaveUrl(goods_id, goods_title, goURL_temp);
								break;
							}
								
								
							string item_htm = RemotePage.GetHtmlByHttpWebRequest(ref goURL_temp, taobao_url, "gbk");
							
							// 不是淘宝或天猫商品
							if(goURL_temp.ToLower().IndexOf("taobao.com")==-1)
							{
								SaveUrl(goods_id, goods_title, goURL_temp);
								break;
							}
							
							// Otherwise the real item address is carried in the tu query
							// parameter, which ConvertTaobaoUrl extracts and decodes.
							string s_url = ConvertTaobaoUrl(goURL_temp);
							string item_page = RemotePage.GetHtmlByHttpWebRequest(ref s_url, goURL_temp, "gbk");
					
							SaveUrl(goods_id, goods_title, s_url);
							break;
						} catch (System.Exception ex) {
							// The log entry holds the time, the history file name with underscores
							// turned into spaces, the id, the title, the URL and the error. It is
							// appended to a per-day file under data\log with a leading line break.
							string x = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")+" "+savefilename.Replace("_", " ")+" "+goods_id+" "+goods_title.Replace("\r","").Replace("\n","")+" "+goods_url+" "+ex.Message;
							File.AppendAllText(Application.StartupPath + @"\data\log\"+DateTime.Now.ToString("yyyy-MM-dd")+".txt", "\r\n"+x);
						}
					}
					
					countGet ++;
					
					// With totalNum 250 and maxGetGoods 100, the loop stops after the hundredth
					// item.
					if(countGet>=totalNum || countGet>=maxGetGoods)
					{
						break;
					}
				} // for
				
				// An empty page ends the crawl too, though totalNum is not reached.
				if(countGet>=totalNum || countGet>=maxGetGoods || tInfo.Count==0)
				{
					break;
				}
				
				// 翻页
				frame++;
				// Frames 0 to 5 make up one page; after frame 5 the page advances and the frame
				// resets.
				if(frame > 5)
				{
					page++;
					frame = 0;
				}				

				
				for (int j = 0; j < RetryTimes; j++)
				{
					try {
						url = "http://www.meilishuo.com/aj/getGoods/catalog?frame="+frame+"&page="+page+"&view=1&word="+cata_word+"&cata_id="+cata_id+"&section=hot&price=all&_="+curtime + DateTime.Now.Millisecond.ToString();
						htm = RemotePage.GetHtmlByHttpWebRequest(ref url, "utf-8");
						objJS = JSON.JsonDecode(htm);
						
						totalNum = Convert.ToInt32(((System.Collections.Hashtable)((System.Collections.Hashtable)objJS)["catalog"])["totalNum"].ToString());
						tInfo = (System.Collections.ArrayList)((System.Collections.Hashtable)((System.Collections.Hashtable)objJS)["catalog"])["tInfo"];
						break;
					} catch (System.Exception ex) {
						if (j == RetryTimes-1) {
							MessageBox.Show("非常抱歉，程序错误。\r\n错误信息："+ex.Message+"\r\n重试次数："+RetryTimes, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
					}
				}
				
				
			} // while(true);
			
			ScanCompleted sc = new ScanCompleted(scanCompleted);
			// Invoke runs scanCompleted on the UI thread and blocks the worker until it returns,
			// including its message box.
			this.Invoke(sc);
		}
		
		
		// 遇到商品链接，保存
		void SaveUrl(string goods_id, string goods_title, string goods_url)
		{
			// appendUrlLine must run on the UI thread, so it is wrapped for dg.Invoke below.
			AppendUrlLine argumentLine = new AppendUrlLine(appendUrlLine);
			
			// 替换标题中的回车换行
			goods_title = goods_title.Replace("\r", "").Replace("\n", "");
			
			// Placeholder pages for missing items are dropped entirely: they are neither shown nor
			// saved.
			if (goods_url.ToLower().IndexOf("item.taobao.com/auction/noitem.htm")!=-1)
			{
				return;
			}
			// 去除多余的参数 http://item.taobao.com/item.htm?id=18746306755&ptype=1001
			if(goods_url.ToLower().IndexOf("item.taobao.com/item.htm")!=-1)
			{
				// Only the numeric id is kept. If no id parameter is found, itemid is empty and
				// the link ends in "id=".
				string itemid = Regex.Match(goods_url, @"[?&]id=(\d+)", RegexOptions.IgnoreCase).Groups[1].Value.ToString();
				goods_url = "http://item.taobao.com/item.htm?id="+itemid;
			}
			// 去除多余的参数 http://detail.tmall.com/item.htm?id=12541360270&ali_refid=a3_430539_1006:1149703277:N:RkS8wXnlXLE6YHNS9ONbCw==:76b666ca3f7e04b5089325cb612cfaac&ali_trackid=1_76b666ca3f7e04b5089325cb612cfaac
			if(goods_url.ToLower().IndexOf("detail.tmall.com/item.htm")!=-1)
			{
				string itemid = Regex.Match(goods_url, @"[?&]id=(\d+)", RegexOptions.IgnoreCase).Groups[1].Value.ToString();
				goods_url = "http://detail.tmall.com/item.htm?id="+itemid;
			}
			
			// appendUrlLine, chkHistory_CheckedChanged and btnExport_Click all recognise history
			// rows by this prefix.
			if(savehash.ContainsKey(goods_id))
			{
				goods_title = "[历史记录]"+goods_title;
			}

			this.dg.Invoke(argumentLine, new object[]{new object[]{goods_id, goods_title, goods_url}});
			
			// History ids stop here, so the files never get a second line for the same id.
			if(savehash.ContainsKey(goods_id))
			{
				return;// 不用再记录
			}
			
			string save = goods_id+"\t"+goods_title+"\t"+goods_url;
			
			// A line break is added before the entry only when the history file already exists, so
			// a new file does not start with a blank line.
			if(File.Exists(savefilename))
			{
				File.AppendAllText(savefilename, "\r\n"+save, Encoding.GetEncoding("gbk"));
				File.AppendAllText(savelasturls, "\r\n"+goods_url, Encoding.GetEncoding("gbk"));
			}
			else
				
			{
				File.AppendAllText(savefilename, save, Encoding.GetEncoding("gbk"));
				File.AppendAllText(savelasturls, goods_url, Encoding.GetEncoding("gbk"));
			}
			
			// Recording the id makes any later repeat in this run take the history branch.
			savehash.Add(goods_id, goods_url);
		}
		
		delegate void AppendUrlLine(object[] row);
		
		// 抓取完成后
		delegate void ScanCompleted();
		void scanCompleted()
		{
			btnStop.Enabled = false;
			btnGetUrl.Enabled = true;
			MessageBox.Show("抓取程序已经完成。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
		
		private string ConvertTaobaoUrl(string url)
		{
			url = url.Substring(url.IndexOf("?") + 1);
			string[] url_segs = url.Split('?');
			string query_string = url_segs[url_segs.Length - 1];
			string[] parms = query_string.Split('&');
			Hashtable htQuery = new Hashtable();
			for (int i = 0; i < parms.Length; i++)
			{
				if (parms[i] == "")
				{
					continue;
				}
				string[] p = parms[i].Split('=');
				htQuery[p[0]] = p.Length > 1 ? p[1] : "";
			}
			// JScript unescape decodes both %XX and %uXXXX escapes.
			return Microsoft.JScript.GlobalObject.unescape(htQuery["tu"].ToString());
		}
		
		#endregion
		
		#region 画行头的斑马线
		/// <summary>
		/// Header cells (row or column index -1) get a flat gray fill with right and bottom
		/// borders. Column headers then paint their own text and row headers show a 1-based row
		/// number; data cells paint normally. Setting Handled stops the default painting.
		/// </summary>
		void dg_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if(e.RowIndex==-1 || e.ColumnIndex==-1)
			{
				using(SolidBrush brush = new SolidBrush(Color.FromArgb(212,208,200)))
				using(Pen pen = new Pen(Color.FromArgb(128,128,128)))
				{
					e.Graphics.FillRectangle(brush, e.CellBounds);
					e.Graphics.DrawLine(pen, e.CellBounds.X+e.CellBounds.Width-1, e.CellBounds.Y, e.CellBounds.X+e.CellBounds.Width-1, e.CellBounds.Y+e.CellBounds.Height-1);
					e.Graphics.DrawLine(pen, e.CellBounds.X, e.CellBounds.Y+e.CellBounds.Height-1, e.CellBounds.X+e.CellBounds.Width-1, e.CellBounds.Y+e.CellBounds.Height-1);
				}
				
				if(e.RowIndex==-1)
					e.PaintContent(e.CellBounds);
				else
				{
					if(e.ColumnIndex==-1)
					{
						// RowIndex is zero-based, so the first row shows "1". The top-left corner
						// cell has both indexes at -1 and takes the column-header branch.
						using(Font font = new Font("宋体",9))
							TextRenderer.DrawText(e.Graphics, (e.RowIndex+1).ToString(),  font, e.CellBounds, Color.FromArgb(0,0,0), TextFormatFlags.HorizontalCenter|TextFormatFlags.VerticalCenter);
					}
				}
				
				e.Handled = true;
			}
			else
			{
				e.PaintBackground(e.CellBounds, true);
				e.PaintContent(e.CellBounds);
				
				e.Handled = true;
			}
		}
		#endregion
		
		// 附加商品链接到列表框
		private void appendUrlLine(object[] row)
		{
			string goods_title = row[1].ToString();
			dg.Rows.Add(row);
			// The row is added even when hidden, so toggling history can reveal it later. The
			// return is needed because a hidden row cannot become the current cell.
			if(!showHistory && goods_title.StartsWith("[历史记录]"))
			{
				dg.Rows[dg.Rows.Count-1].Visible = false;
				return;
			}
			// Making the new row current scrolls the grid to it.
			dg.CurrentCell = dg.Rows[dg.Rows.Count-1].Cells[0];
		}
		
		// 导出链接
		void btnExport_Click(object sender, EventArgs e)
		{
			if(drpCata3.Items.Count>0 && drpCata3.SelectedValue != null)
			{
				DataRowView drvRow = (DataRowView)drpCata3.SelectedValue;
				string url = "";
				
				string fileName = drvRow["cata_wordtext"].ToString();
				
				System.Windows.Forms.SaveFileDialog fileDialog = new SaveFileDialog();
				fileDialog.DefaultExt = "txt";
				fileDialog.Filter = "文本文件|*.txt";
				fileDialog.FileName = fileName;
				// A cancelled dialog writes nothing.
				if(fileDialog.ShowDialog() != DialogResult.OK) return;
				url = fileDialog.FileName;
				
				string result = "";
				// URLs are joined with CRLF. When history is hidden, prefixed rows are left out;
				// the result overwrites the chosen file in GBK.
				for(int i=0; i<dg.Rows.Count; i++)
				{
					if(!this.showHistory)
					{
						if(!dg.Rows[i].Cells["col_goods_title"].Value.ToString().StartsWith("[历史记录]"))
						{
							if(result != "") result += "\r\n";
							result += dg.Rows[i].Cells["col_goods_url"].Value.ToString();
						}
					}
					else
					{
						if(result != "") result += "\r\n";
						result += dg.Rows[i].Cells["col_goods_url"].Value.ToString();
					}
				}
				File.WriteAllText(url, result, Encoding.GetEncoding("gbk"));
				MessageBox.Show(fileName+"保存成功", " 提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		
		// 是否显示历史
		void chkHistory_CheckedChanged(object sender, EventArgs e)
		{
			showHistory = this.chkHistory.Checked;
			// Turning history on shows every row, and turning it off hides only the rows with the
			// prefix, matching what appendUrlLine does for rows added later.
			for(int i=0; i<dg.Rows.Count; i++)
			{
				if(showHistory)
				{
					dg.Rows[i].Visible = true;
				}
				else
				{
					if(dg.Rows[i].Cells["col_goods_title"].Value.ToString().StartsWith("[历史记录]"))
					{
						dg.Rows[i].Visible = false;
					}
					else
					{
						dg.Rows[i].Visible = true;
					}
				}
			}
		}

	}
}
