namespace SELNERIO
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.drpCata1 = new System.Windows.Forms.ComboBox();
			this.drpCata2 = new System.Windows.Forms.ComboBox();
			this.drpCata3 = new System.Windows.Forms.ComboBox();
			this.btnGetUrl = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.dg = new System.Windows.Forms.DataGridView();
			this.col_goods_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_goods_title = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.col_goods_url = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.numRetryLimit = new System.Windows.Forms.NumericUpDown();
			this.labRetry = new System.Windows.Forms.Label();
			this.btnStop = new System.Windows.Forms.Button();
			this.labGetLimit = new System.Windows.Forms.Label();
			this.numGoodsLimit = new System.Windows.Forms.NumericUpDown();
			this.chkHistory = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.dg)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numRetryLimit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numGoodsLimit)).BeginInit();
			this.SuspendLayout();
			// 
			// drpCata1
			// 
			this.drpCata1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpCata1.FormattingEnabled = true;
			this.drpCata1.Location = new System.Drawing.Point(12, 15);
			this.drpCata1.Name = "drpCata1";
			this.drpCata1.Size = new System.Drawing.Size(121, 20);
			this.drpCata1.TabIndex = 1;
			this.drpCata1.SelectedValueChanged += new System.EventHandler(this.drpCata1_SelectedValueChanged);
			// 
			// drpCata2
			// 
			this.drpCata2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpCata2.FormattingEnabled = true;
			this.drpCata2.Location = new System.Drawing.Point(139, 15);
			this.drpCata2.Name = "drpCata2";
			this.drpCata2.Size = new System.Drawing.Size(121, 20);
			this.drpCata2.TabIndex = 2;
			this.drpCata2.SelectedValueChanged += new System.EventHandler(this.drpCata2_SelectedValueChanged);
			// 
			// drpCata3
			// 
			this.drpCata3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpCata3.FormattingEnabled = true;
			this.drpCata3.Location = new System.Drawing.Point(266, 15);
			this.drpCata3.Name = "drpCata3";
			this.drpCata3.Size = new System.Drawing.Size(121, 20);
			this.drpCata3.TabIndex = 3;
			// 
			// btnGetUrl
			// 
			this.btnGetUrl.Location = new System.Drawing.Point(572, 13);
			this.btnGetUrl.Name = "btnGetUrl";
			this.btnGetUrl.Size = new System.Drawing.Size(75, 23);
			this.btnGetUrl.TabIndex = 5;
			this.btnGetUrl.Text = "抓取链接";
			this.btnGetUrl.UseVisualStyleBackColor = true;
			this.btnGetUrl.Click += new System.EventHandler(this.btnGetUrl_Click);
			// 
			// btnExport
			// 
			this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnExport.Location = new System.Drawing.Point(782, 13);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(50, 23);
			this.btnExport.TabIndex = 6;
			this.btnExport.Text = "导出";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// dg
			// 
			this.dg.AllowUserToAddRows = false;
			this.dg.AllowUserToDeleteRows = false;
			this.dg.AllowUserToResizeRows = false;
			this.dg.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.dg.BackgroundColor = System.Drawing.Color.White;
			this.dg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.col_goods_id,
				this.col_goods_title,
				this.col_goods_url});
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 134);
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.LightSkyBlue;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dg.DefaultCellStyle = dataGridViewCellStyle1;
			this.dg.Location = new System.Drawing.Point(12, 42);
			this.dg.Name = "dg";
			this.dg.RowTemplate.Height = 23;
			this.dg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dg.Size = new System.Drawing.Size(820, 514);
			this.dg.TabIndex = 7;
			this.dg.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dg_CellPainting);
			// 
			// col_goods_id
			// 
			this.col_goods_id.HeaderText = "商品id";
			this.col_goods_id.Name = "col_goods_id";
			// 
			// col_goods_title
			// 
			this.col_goods_title.HeaderText = "商品标题";
			this.col_goods_title.Name = "col_goods_title";
			this.col_goods_title.Width = 300;
			// 
			// col_goods_url
			// 
			this.col_goods_url.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.col_goods_url.HeaderText = "商品链接";
			this.col_goods_url.Name = "col_goods_url";
			// 
			// numRetryLimit
			// 
			this.numRetryLimit.Location = new System.Drawing.Point(510, 14);
			this.numRetryLimit.Maximum = new decimal(new int[] {10, 0, 0, 0});
			this.numRetryLimit.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numRetryLimit.Name = "numRetryLimit";
			this.numRetryLimit.Size = new System.Drawing.Size(36, 21);
			this.numRetryLimit.TabIndex = 8;
			this.numRetryLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numRetryLimit.Value = new decimal(new int[] {3, 0, 0, 0});
			// 
			// labRetry
			// 
			this.labRetry.AutoSize = true;
			this.labRetry.Location = new System.Drawing.Point(478, 19);
			this.labRetry.Name = "labRetry";
			this.labRetry.Size = new System.Drawing.Size(101, 12);
			this.labRetry.TabIndex = 9;
			this.labRetry.Text = "重试        次\u3000";
			// 
			// btnStop
			// 
			this.btnStop.Enabled = false;
			this.btnStop.Location = new System.Drawing.Point(653, 13);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 23);
			this.btnStop.TabIndex = 10;
			this.btnStop.Text = "停止抓取";
			this.btnStop.UseVisualStyleBackColor = true;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// labGetLimit
			// 
			this.labGetLimit.AutoSize = true;
			this.labGetLimit.Location = new System.Drawing.Point(390, 19);
			this.labGetLimit.Name = "labGetLimit";
			this.labGetLimit.Size = new System.Drawing.Size(89, 12);
			this.labGetLimit.TabIndex = 11;
			this.labGetLimit.Text = "前          条";
			// 
			// numGoodsLimit
			// 
			this.numGoodsLimit.Location = new System.Drawing.Point(407, 14);
			this.numGoodsLimit.Maximum = new decimal(new int[] {10000, 0, 0, 0});
			this.numGoodsLimit.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numGoodsLimit.Name = "numGoodsLimit";
			this.numGoodsLimit.Size = new System.Drawing.Size(52, 21);
			this.numGoodsLimit.TabIndex = 12;
			this.numGoodsLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.numGoodsLimit.Value = new decimal(new int[] {100, 0, 0, 0});
			// 
			// chkHistory
			// 
			this.chkHistory.AutoSize = true;
			this.chkHistory.Checked = true;
			this.chkHistory.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHistory.Location = new System.Drawing.Point(736, 17);
			this.chkHistory.Name = "chkHistory";
			this.chkHistory.Size = new System.Drawing.Size(48, 16);
			this.chkHistory.TabIndex = 13;
			this.chkHistory.Text = "历史";
			this.chkHistory.UseVisualStyleBackColor = true;
			this.chkHistory.CheckedChanged += new System.EventHandler(this.chkHistory_CheckedChanged);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(844, 568);
			this.Controls.Add(this.numGoodsLimit);
			this.Controls.Add(this.labGetLimit);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.numRetryLimit);
			this.Controls.Add(this.dg);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.btnGetUrl);
			this.Controls.Add(this.drpCata3);
			this.Controls.Add(this.drpCata2);
			this.Controls.Add(this.drpCata1);
			this.Controls.Add(this.labRetry);
			this.Controls.Add(this.chkHistory);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "速采商品链接采集器 -美丽说版";
			this.Load += new System.EventHandler(this.MainForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.dg)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numRetryLimit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numGoodsLimit)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		private System.Windows.Forms.ComboBox drpCata1;
		private System.Windows.Forms.ComboBox drpCata2;
		private System.Windows.Forms.ComboBox drpCata3;
		private System.Windows.Forms.Button btnGetUrl;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.DataGridView dg;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_goods_id;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_goods_title;
		private System.Windows.Forms.DataGridViewTextBoxColumn col_goods_url;
		private System.Windows.Forms.NumericUpDown numRetryLimit;
		private System.Windows.Forms.Label labRetry;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Label labGetLimit;
		private System.Windows.Forms.NumericUpDown numGoodsLimit;
		private System.Windows.Forms.CheckBox chkHistory;
	}
}
