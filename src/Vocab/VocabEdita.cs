/*
 * Edits a three-column table of priority, input string and output string in a grid, and loads or
 * saves it as comma-separated Shift-JIS text with the .vocab extension. Both buttons share one
 * Click handler, which tells them apart by sender and passes the chosen path to ReadCsv or
 * SaveCsv. Run shows the editor modally.
 */
using System.Windows.Forms;
using System.Drawing;
using System;
using System.IO;
using System.Text;

namespace USE.MaidPunpun.Vocab
{
	// フォーム
	internal class VocabEdita: Form {
		// 部品
		private FlowLayoutPanel flp;
		private DataGridView dgv;
		private Button[] bt = new Button[2];
		
		// コンストラクタ
		public VocabEdita() {
			// フォームの情報
			Text = "辞書設定";
			Width = 500;
			Height = 400;
			
			dgv = new DataGridView();
			dgv.Dock = DockStyle.Fill;
			dgv.AlternatingRowsDefaultCellStyle.BackColor = Color.LightGray;
			dgv.ColumnCount = 3;
			dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			dgv.Columns[0].HeaderText = "優先順位";
			dgv.Columns[1].HeaderText = "入力文字列";
			dgv.Columns[2].HeaderText = "出力文字列";
			bt[0] = new Button(){Text = "読み込み"};
			bt[1] = new Button(){Text = "書き込み"};
			flp = new FlowLayoutPanel(){Height = 30, Dock = DockStyle.Bottom};
			
			dgv.Parent = this;
			bt[0].Parent = flp;
			bt[1].Parent = flp;
			flp.Parent = this;
			
			bt[0].Click += VocabEdita_Click;
			bt[1].Click += VocabEdita_Click;
			
			// フォームの動作設定
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			StartPosition = FormStartPosition.CenterParent;
		}
		
		private void VocabEdita_Click(object sender, EventArgs e) {
			// Both file dialogs open in the process's current directory.
			string fp = Directory.GetCurrentDirectory();
			if(sender == bt[0]) {
				OpenFileDialog FD = new OpenFileDialog();
				FD.Filter = "辞書ファイル|*.vocab";
				FD.InitialDirectory = fp;
				if(FD.ShowDialog() == DialogResult.OK)
				{
					ReadCsv(FD.FileName);
				}
			}
			if(sender == bt[1]) {
				SaveFileDialog SD = new SaveFileDialog();
				SD.Filter = "子女ファイル|*.vocab";
				SD.InitialDirectory = fp;
				
				if(SD.ShowDialog() == DialogResult.OK)
				{
					SaveCsv(SD.FileName);
				}
			}
		}
		
		// フォーム表示
		public void Run() {
			ShowDialog();	// このフォーム以外は操作不能になる
		}
		
		public void ReadCsv(string fp) {
			StreamReader sr = new StreamReader(fp, Encoding.GetEncoding("SHIFT-JIS"));
			
			// Loading replaces the whole table, and each line becomes one new row, so index i
			// always matches the row just added.
			dgv.Rows.Clear();
			
			int i = 0;
			string sBuffer = "";
			do {
				sBuffer = sr.ReadLine();
				if(sBuffer != null)
				{
					dgv.Rows.Add();
					string[] sData = sBuffer.Split(',');
					for(int j = 0;j <= sData.GetLength(0) - 1;j++)
					{
						// Fields past the third are dropped, so the line a,b,c,d fills only three
						// cells, while a line with fewer fields leaves its later cells empty.
						if(j < dgv.Columns.Count) {
							dgv.Rows[i].Cells[j].Value = sData[j];
						}
					}
					i++;
				}
			} while(sBuffer != null);
			sr.Close();
		}
		
		public void SaveCsv(string fp) {
			StreamWriter sw = new StreamWriter(fp, false, Encoding.GetEncoding("SHIFT-JIS"));
			
			// Stops at Rows.Count - 2 to leave out the grid's last row, which is the blank new-row
			// entry kept for user input.
			for(int i = 0;i <= dgv.Rows.Count - 2;i++)
			{
				bool blnFlag = true;
				string line = "";
				for(int j = 0;j <= dgv.Columns.Count - 1;j++)
				{
					string buf = "";
					if(dgv.Rows[i].Cells[j].Value != null)
					{
						buf = dgv.Rows[i].Cells[j].Value.ToString();
					}
					if(j < dgv.Columns.Count - 1)
					{
						if(Convert.ToString(dgv.Rows[i].Cells[j].Value) == "")
						{
							blnFlag = false;
							break;
						}
						buf += ",";
					}
					line += buf;
				}
				if(!blnFlag)
				{
					continue;
				}
				sw.Write(line + "\n");
			}
			sw.Close();
		}
	}
}
