using System;
using System.Windows.Forms;
using System.Drawing;
using MaidPunpun_β_.Properties;

namespace GET.Version
{
	// フォーム
	internal class VersionInfo: Form {
		// 部品
		private Label lb;
		private Button okBt;
		
		private Icon ico;
		
		// コンストラクタ
		public VersionInfo() {
			// フォームの情報
			Text = "バージョン情報";
			ClientSize = new Size(280, 150);
			
			// アイコンの取り方
			ico = Resources.MaidPunpun;
			// Re-created at 48x48 so that DrawIcon at (25, 25) paints it at that size, to the left
			// of the label that starts at x = 90.
			ico = new Icon(ico, 48, 48);	// 48ｘ48に
			
			// 部品
			lb = new Label(){
				Location = new Point(90, 25),
				Size = new Size(160, 40),
				TextAlign = ContentAlignment.TopCenter, 
				Text	= "Project " + Application.ProductVersion + Environment.NewLine + Environment.NewLine + "Copyright (c) 2013 JALBEDEX."
			};
			okBt = new Button(){Text = "OK", DialogResult = DialogResult.OK, Location = new Point(100, 100)};
			this.Controls.AddRange(new Control[]{okBt, lb});
			
			// フォームのシステムメニュー
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			
			// フォームの動作設定
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			// Enter closes the dialog through okBt, whose DialogResult of OK ends ShowDialog.
			AcceptButton = okBt;
		}
		
		// 描画
		protected override void OnPaint(PaintEventArgs e) {
			// 基本の描画処理
			base.OnPaint(e);
			
			// アイコンの描画
			e.Graphics.DrawIcon(ico, 25, 25);
		}
		
		// バージョン情報ダイアログの表示
		public void Run() {
			ShowDialog();	// このフォーム以外は操作不能になる
		}
	}
}
