using System;

namespace CodeDepotAddin
{
	public partial class frmCodeDepot : System.Windows.Forms.Form
	{

		#region UnManaged Code
		private System.Windows.Forms.RichTextBox rtCodeView;
		private System.Windows.Forms.GroupBox gbCodeView;
		private System.Windows.Forms.GroupBox gbDescription;
		private System.Windows.Forms.Button btNew;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Button btSave;
		private System.Windows.Forms.Button btEdit;
		private System.Windows.Forms.ContextMenu cmNickNameList;
		private System.Windows.Forms.MenuItem miCopyToPaste;
		private System.Windows.Forms.RichTextBox rtDescription;
		private System.Windows.Forms.GroupBox gbCodeManager;
		private System.Windows.Forms.ListView lvNickNames;
		private System.Windows.Forms.ContextMenu cmCodeView;
		private System.Windows.Forms.MenuItem miCodeViewCut;
		private System.Windows.Forms.MenuItem miCodeViewCopy;
		private System.Windows.Forms.MenuItem miCodeViewPaste;
		private System.Windows.Forms.Button btCodeViewAutoCorrect;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabPage tpManager;
		private System.Windows.Forms.TabPage tpSettings;
		private System.Windows.Forms.ListViewItem SelectedItem;
		private System.Windows.Forms.Button btCopyToClipboard;
		private System.Windows.Forms.SaveFileDialog SaveFileDlg;
		private System.Windows.Forms.ColumnHeader chMainCol;
		private System.Windows.Forms.ImageList ilNickNames;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem miCancelEdit;
		private ColorTabControl tcMain;
		private System.Windows.Forms.GroupBox gbSQL;
		private System.Windows.Forms.RadioButton rbLocal;
		private System.Windows.Forms.TextBox tbLocalPath;
		private System.Windows.Forms.Button btLocalBrowse;
		private System.Windows.Forms.RadioButton rbSQL;
		private System.Windows.Forms.OpenFileDialog OFDialog;
		private System.Windows.Forms.ComboBox cbSQL;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btConnect;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbSQLUN;
		private System.Windows.Forms.TextBox tbSQLPW;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbConfirmSQLPW;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btSQLSave;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbSQLDatabase;
		private System.Windows.Forms.Label label6;

		#endregion

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmCodeDepot));
			this.rtCodeView = new System.Windows.Forms.RichTextBox();
			this.cmCodeView = new System.Windows.Forms.ContextMenu();
			this.miCodeViewCut = new System.Windows.Forms.MenuItem();
			this.miCodeViewCopy = new System.Windows.Forms.MenuItem();
			this.miCodeViewPaste = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miCancelEdit = new System.Windows.Forms.MenuItem();
			this.gbCodeView = new System.Windows.Forms.GroupBox();
			this.btCopyToClipboard = new System.Windows.Forms.Button();
			this.btCodeViewAutoCorrect = new System.Windows.Forms.Button();
			this.gbCodeManager = new System.Windows.Forms.GroupBox();
			this.lvNickNames = new System.Windows.Forms.ListView();
			this.chMainCol = new System.Windows.Forms.ColumnHeader();
			this.cmNickNameList = new System.Windows.Forms.ContextMenu();
			this.miCopyToPaste = new System.Windows.Forms.MenuItem();
			this.ilNickNames = new System.Windows.Forms.ImageList(this.components);
			this.btEdit = new System.Windows.Forms.Button();
			this.btSave = new System.Windows.Forms.Button();
			this.btDelete = new System.Windows.Forms.Button();
			this.btNew = new System.Windows.Forms.Button();
			this.gbDescription = new System.Windows.Forms.GroupBox();
			this.rtDescription = new System.Windows.Forms.RichTextBox();
			this.SaveFileDlg = new System.Windows.Forms.SaveFileDialog();
			this.tcMain = new ColorTabControl();
			this.tpManager = new System.Windows.Forms.TabPage();
			this.tpSettings = new System.Windows.Forms.TabPage();
			this.rbSQL = new System.Windows.Forms.RadioButton();
			this.btLocalBrowse = new System.Windows.Forms.Button();
			this.tbLocalPath = new System.Windows.Forms.TextBox();
			this.rbLocal = new System.Windows.Forms.RadioButton();
			this.gbSQL = new System.Windows.Forms.GroupBox();
			this.tbSQLDatabase = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btSQLSave = new System.Windows.Forms.Button();
			this.tbConfirmSQLPW = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tbSQLPW = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbSQLUN = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.btConnect = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.cbSQL = new System.Windows.Forms.ComboBox();
			this.OFDialog = new System.Windows.Forms.OpenFileDialog();
			this.gbCodeView.SuspendLayout();
			this.gbCodeManager.SuspendLayout();
			this.gbDescription.SuspendLayout();
			this.tcMain.SuspendLayout();
			this.tpManager.SuspendLayout();
			this.tpSettings.SuspendLayout();
			this.gbSQL.SuspendLayout();
			this.SuspendLayout();
			// 
			// rtCodeView
			// 
			this.rtCodeView.AcceptsTab = true;
			this.rtCodeView.AllowDrop = true;
			this.rtCodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.rtCodeView.BackColor = System.Drawing.Color.WhiteSmoke;
			this.rtCodeView.ContextMenu = this.cmCodeView;
			this.rtCodeView.ForeColor = System.Drawing.SystemColors.ControlText;
			this.rtCodeView.Location = new System.Drawing.Point(8, 16);
			this.rtCodeView.Name = "rtCodeView";
			this.rtCodeView.ReadOnly = true;
			this.rtCodeView.Size = new System.Drawing.Size(304, 299);
			this.rtCodeView.TabIndex = 0;
			this.rtCodeView.Text = "";
			this.rtCodeView.TextChanged += new System.EventHandler(this.rtCodeView_TextChanged);
			// 
			// cmCodeView
			// 
			this.cmCodeView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miCodeViewCut,
																					   this.miCodeViewCopy,
																					   this.miCodeViewPaste,
																					   this.menuItem2,
																					   this.miCancelEdit});
			this.cmCodeView.Popup += new System.EventHandler(this.cmCodeView_Popup);
			// 
			// miCodeViewCut
			// 
			this.miCodeViewCut.Index = 0;
			this.miCodeViewCut.Text = "Cu&t";
			this.miCodeViewCut.Click += new System.EventHandler(this.miCodeViewCut_Click);
			// 
			// miCodeViewCopy
			// 
			this.miCodeViewCopy.Index = 1;
			this.miCodeViewCopy.Text = "C&opy";
			this.miCodeViewCopy.Click += new System.EventHandler(this.miCodeViewCopy_Click);
			// 
			// miCodeViewPaste
			// 
			this.miCodeViewPaste.Index = 2;
			this.miCodeViewPaste.Text = "&Paste";
			this.miCodeViewPaste.Click += new System.EventHandler(this.miCodeViewPaste_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// miCancelEdit
			// 
			this.miCancelEdit.Index = 4;
			this.miCancelEdit.Text = "Cancel Edit";
			this.miCancelEdit.Click += new System.EventHandler(this.miCancelEdit_Click);
			// 
			// gbCodeView
			// 
			this.gbCodeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbCodeView.Controls.Add(this.btCopyToClipboard);
			this.gbCodeView.Controls.Add(this.btCodeViewAutoCorrect);
			this.gbCodeView.Controls.Add(this.rtCodeView);
			this.gbCodeView.Location = new System.Drawing.Point(256, 8);
			this.gbCodeView.Name = "gbCodeView";
			this.gbCodeView.Size = new System.Drawing.Size(320, 355);
			this.gbCodeView.TabIndex = 1;
			this.gbCodeView.TabStop = false;
			this.gbCodeView.Text = "Code View";
			// 
			// btCopyToClipboard
			// 
			this.btCopyToClipboard.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btCopyToClipboard.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btCopyToClipboard.Enabled = false;
			this.btCopyToClipboard.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btCopyToClipboard.Location = new System.Drawing.Point(152, 323);
			this.btCopyToClipboard.Name = "btCopyToClipboard";
			this.btCopyToClipboard.Size = new System.Drawing.Size(136, 23);
			this.btCopyToClipboard.TabIndex = 7;
			this.btCopyToClipboard.Text = "&Copy To Clipboard";
			this.btCopyToClipboard.Click += new System.EventHandler(this.btCopyToClipboard_Click);
			// 
			// btCodeViewAutoCorrect
			// 
			this.btCodeViewAutoCorrect.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btCodeViewAutoCorrect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btCodeViewAutoCorrect.Enabled = false;
			this.btCodeViewAutoCorrect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btCodeViewAutoCorrect.Location = new System.Drawing.Point(8, 323);
			this.btCodeViewAutoCorrect.Name = "btCodeViewAutoCorrect";
			this.btCodeViewAutoCorrect.Size = new System.Drawing.Size(136, 23);
			this.btCodeViewAutoCorrect.TabIndex = 6;
			this.btCodeViewAutoCorrect.Text = "&Remove Multiple TABs";
			this.btCodeViewAutoCorrect.Click += new System.EventHandler(this.btCodeViewAutoCorrect_Click);
			// 
			// gbCodeManager
			// 
			this.gbCodeManager.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.gbCodeManager.BackColor = System.Drawing.Color.Silver;
			this.gbCodeManager.Controls.Add(this.lvNickNames);
			this.gbCodeManager.Controls.Add(this.btEdit);
			this.gbCodeManager.Controls.Add(this.btSave);
			this.gbCodeManager.Controls.Add(this.btDelete);
			this.gbCodeManager.Controls.Add(this.btNew);
			this.gbCodeManager.Controls.Add(this.gbDescription);
			this.gbCodeManager.Location = new System.Drawing.Point(8, 8);
			this.gbCodeManager.Name = "gbCodeManager";
			this.gbCodeManager.Size = new System.Drawing.Size(240, 355);
			this.gbCodeManager.TabIndex = 2;
			this.gbCodeManager.TabStop = false;
			this.gbCodeManager.Text = "Code Manager";
			// 
			// lvNickNames
			// 
			this.lvNickNames.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lvNickNames.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lvNickNames.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.chMainCol});
			this.lvNickNames.ContextMenu = this.cmNickNameList;
			this.lvNickNames.ForeColor = System.Drawing.Color.RoyalBlue;
			this.lvNickNames.FullRowSelect = true;
			this.lvNickNames.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvNickNames.Location = new System.Drawing.Point(8, 16);
			this.lvNickNames.MultiSelect = false;
			this.lvNickNames.Name = "lvNickNames";
			this.lvNickNames.Size = new System.Drawing.Size(224, 195);
			this.lvNickNames.SmallImageList = this.ilNickNames;
			this.lvNickNames.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvNickNames.TabIndex = 6;
			this.lvNickNames.View = System.Windows.Forms.View.Details;
			this.lvNickNames.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvNickNames_MouseDown);
			this.lvNickNames.SelectedIndexChanged += new System.EventHandler(this.lvNickNames_SelectedIndexChanged);
			// 
			// chMainCol
			// 
			this.chMainCol.Text = "Snippets";
			this.chMainCol.Width = 461;
			// 
			// cmNickNameList
			// 
			this.cmNickNameList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						   this.miCopyToPaste});
			// 
			// miCopyToPaste
			// 
			this.miCopyToPaste.Index = 0;
			this.miCopyToPaste.Text = "Copy Snippet To Paste Buffer";
			this.miCopyToPaste.Click += new System.EventHandler(this.miCopyToPaste_Click);
			// 
			// ilNickNames
			// 
			this.ilNickNames.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.ilNickNames.ImageSize = new System.Drawing.Size(16, 16);
			this.ilNickNames.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilNickNames.ImageStream")));
			this.ilNickNames.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btEdit
			// 
			this.btEdit.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btEdit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btEdit.Location = new System.Drawing.Point(183, 323);
			this.btEdit.Name = "btEdit";
			this.btEdit.Size = new System.Drawing.Size(48, 23);
			this.btEdit.TabIndex = 5;
			this.btEdit.Text = "&Edit";
			this.btEdit.Click += new System.EventHandler(this.btEdit_Click);
			// 
			// btSave
			// 
			this.btSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btSave.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btSave.Location = new System.Drawing.Point(130, 323);
			this.btSave.Name = "btSave";
			this.btSave.Size = new System.Drawing.Size(48, 23);
			this.btSave.TabIndex = 4;
			this.btSave.Text = "&Save";
			this.btSave.Click += new System.EventHandler(this.btSave_Click);
			// 
			// btDelete
			// 
			this.btDelete.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btDelete.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btDelete.Location = new System.Drawing.Point(69, 323);
			this.btDelete.Name = "btDelete";
			this.btDelete.Size = new System.Drawing.Size(56, 23);
			this.btDelete.TabIndex = 3;
			this.btDelete.Text = "&Delete";
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// btNew
			// 
			this.btNew.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btNew.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btNew.Location = new System.Drawing.Point(8, 323);
			this.btNew.Name = "btNew";
			this.btNew.Size = new System.Drawing.Size(56, 23);
			this.btNew.TabIndex = 2;
			this.btNew.Text = "&New";
			this.btNew.Click += new System.EventHandler(this.btNew_Click);
			// 
			// gbDescription
			// 
			this.gbDescription.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.gbDescription.BackColor = System.Drawing.Color.Silver;
			this.gbDescription.Controls.Add(this.rtDescription);
			this.gbDescription.ForeColor = System.Drawing.Color.Black;
			this.gbDescription.Location = new System.Drawing.Point(8, 219);
			this.gbDescription.Name = "gbDescription";
			this.gbDescription.Size = new System.Drawing.Size(224, 96);
			this.gbDescription.TabIndex = 1;
			this.gbDescription.TabStop = false;
			this.gbDescription.Text = "Description";
			// 
			// rtDescription
			// 
			this.rtDescription.BackColor = System.Drawing.Color.Silver;
			this.rtDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtDescription.ForeColor = System.Drawing.Color.Black;
			this.rtDescription.Location = new System.Drawing.Point(3, 16);
			this.rtDescription.Name = "rtDescription";
			this.rtDescription.ReadOnly = true;
			this.rtDescription.Size = new System.Drawing.Size(218, 77);
			this.rtDescription.TabIndex = 0;
			this.rtDescription.Text = "";
			// 
			// SaveFileDlg
			// 
			this.SaveFileDlg.DefaultExt = "txt";
			this.SaveFileDlg.FileName = "CodeDepotErrors";
			this.SaveFileDlg.Filter = "Text Files (*.txt)|*.txt|All Files|*.*";
			this.SaveFileDlg.InitialDirectory = "c:\\";
			this.SaveFileDlg.OverwritePrompt = false;
			this.SaveFileDlg.Title = "Save Code Depot Erros As...";
			// 
			// tcMain
			// 
			this.tcMain.Controls.Add(this.tpManager);
			this.tcMain.Controls.Add(this.tpSettings);
			this.tcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcMain.Location = new System.Drawing.Point(0, 0);
			this.tcMain.Name = "tcMain";
			this.tcMain.SelectedIndex = 0;
			this.tcMain.Size = new System.Drawing.Size(584, 398);
			this.tcMain.TabIndex = 3;
			this.tcMain.SelectedIndexChanged += new System.EventHandler(this.tcMain_SelectedIndexChanged);
			// 
			// tpManager
			// 
			this.tpManager.BackColor = System.Drawing.Color.Silver;
			this.tpManager.Controls.Add(this.gbCodeManager);
			this.tpManager.Controls.Add(this.gbCodeView);
			this.tpManager.Location = new System.Drawing.Point(4, 25);
			this.tpManager.Name = "tpManager";
			this.tpManager.Size = new System.Drawing.Size(576, 369);
			this.tpManager.TabIndex = 0;
			this.tpManager.Text = "CodeDepot Manager";
			// 
			// tpSettings
			// 
			this.tpSettings.BackColor = System.Drawing.Color.Silver;
			this.tpSettings.Controls.Add(this.rbSQL);
			this.tpSettings.Controls.Add(this.btLocalBrowse);
			this.tpSettings.Controls.Add(this.tbLocalPath);
			this.tpSettings.Controls.Add(this.rbLocal);
			this.tpSettings.Controls.Add(this.gbSQL);
			this.tpSettings.Location = new System.Drawing.Point(4, 25);
			this.tpSettings.Name = "tpSettings";
			this.tpSettings.Size = new System.Drawing.Size(576, 369);
			this.tpSettings.TabIndex = 1;
			this.tpSettings.Text = "CodeDepot Settings";
			// 
			// rbSQL
			// 
			this.rbSQL.Location = new System.Drawing.Point(40, 56);
			this.rbSQL.Name = "rbSQL";
			this.rbSQL.Size = new System.Drawing.Size(160, 16);
			this.rbSQL.TabIndex = 4;
			this.rbSQL.Text = "Use SQL Server Database";
			this.rbSQL.CheckedChanged += new System.EventHandler(this.rbSQL_CheckedChanged);
			// 
			// btLocalBrowse
			// 
			this.btLocalBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.btLocalBrowse.Location = new System.Drawing.Point(512, 32);
			this.btLocalBrowse.Name = "btLocalBrowse";
			this.btLocalBrowse.Size = new System.Drawing.Size(32, 20);
			this.btLocalBrowse.TabIndex = 3;
			this.btLocalBrowse.Text = "...";
			this.btLocalBrowse.Click += new System.EventHandler(this.btLocalBrowse_Click);
			// 
			// tbLocalPath
			// 
			this.tbLocalPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbLocalPath.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbLocalPath.Location = new System.Drawing.Point(40, 32);
			this.tbLocalPath.Name = "tbLocalPath";
			this.tbLocalPath.Size = new System.Drawing.Size(464, 20);
			this.tbLocalPath.TabIndex = 2;
			this.tbLocalPath.Text = "";
			// 
			// rbLocal
			// 
			this.rbLocal.Checked = true;
			this.rbLocal.Location = new System.Drawing.Point(40, 16);
			this.rbLocal.Name = "rbLocal";
			this.rbLocal.Size = new System.Drawing.Size(168, 16);
			this.rbLocal.TabIndex = 1;
			this.rbLocal.TabStop = true;
			this.rbLocal.Text = "Use Local Snippet Database";
			this.rbLocal.CheckedChanged += new System.EventHandler(this.rbLocal_CheckedChanged);
			// 
			// gbSQL
			// 
			this.gbSQL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.gbSQL.Controls.Add(this.tbSQLDatabase);
			this.gbSQL.Controls.Add(this.label6);
			this.gbSQL.Controls.Add(this.label5);
			this.gbSQL.Controls.Add(this.btSQLSave);
			this.gbSQL.Controls.Add(this.tbConfirmSQLPW);
			this.gbSQL.Controls.Add(this.label4);
			this.gbSQL.Controls.Add(this.tbSQLPW);
			this.gbSQL.Controls.Add(this.label3);
			this.gbSQL.Controls.Add(this.tbSQLUN);
			this.gbSQL.Controls.Add(this.label2);
			this.gbSQL.Controls.Add(this.btConnect);
			this.gbSQL.Controls.Add(this.label1);
			this.gbSQL.Controls.Add(this.cbSQL);
			this.gbSQL.Location = new System.Drawing.Point(40, 72);
			this.gbSQL.Name = "gbSQL";
			this.gbSQL.Size = new System.Drawing.Size(504, 288);
			this.gbSQL.TabIndex = 5;
			this.gbSQL.TabStop = false;
			this.gbSQL.Text = "SQL Settings";
			// 
			// tbSQLDatabase
			// 
			this.tbSQLDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSQLDatabase.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbSQLDatabase.Location = new System.Drawing.Point(208, 48);
			this.tbSQLDatabase.Name = "tbSQLDatabase";
			this.tbSQLDatabase.Size = new System.Drawing.Size(288, 20);
			this.tbSQLDatabase.TabIndex = 9;
			this.tbSQLDatabase.Text = "";
			this.tbSQLDatabase.TextChanged += new System.EventHandler(this.tbSQLDatabase_TextChanged);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(8, 50);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(192, 16);
			this.label6.TabIndex = 8;
			this.label6.Text = "Create CodeDepot Table in Database:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(208, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(288, 48);
			this.label5.TabIndex = 16;
			this.label5.Text = @"Clicking the test button below will test the above credentials by connecting to the SQL Database specified, but will NOT attempt to create the CodeDepot Table";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btSQLSave
			// 
			this.btSQLSave.Location = new System.Drawing.Point(208, 232);
			this.btSQLSave.Name = "btSQLSave";
			this.btSQLSave.Size = new System.Drawing.Size(288, 23);
			this.btSQLSave.TabIndex = 18;
			this.btSQLSave.Text = "Click to Save connection info and create table";
			this.btSQLSave.Click += new System.EventHandler(this.btSQLSave_Click);
			// 
			// tbConfirmSQLPW
			// 
			this.tbConfirmSQLPW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbConfirmSQLPW.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbConfirmSQLPW.Location = new System.Drawing.Point(208, 120);
			this.tbConfirmSQLPW.Name = "tbConfirmSQLPW";
			this.tbConfirmSQLPW.PasswordChar = '#';
			this.tbConfirmSQLPW.Size = new System.Drawing.Size(288, 20);
			this.tbConfirmSQLPW.TabIndex = 15;
			this.tbConfirmSQLPW.Text = "";
			this.tbConfirmSQLPW.TextChanged += new System.EventHandler(this.tbConfirmSQLPW_TextChanged);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(8, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 14;
			this.label4.Text = "Confirm SQL Password:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSQLPW
			// 
			this.tbSQLPW.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSQLPW.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbSQLPW.Location = new System.Drawing.Point(208, 96);
			this.tbSQLPW.Name = "tbSQLPW";
			this.tbSQLPW.PasswordChar = '#';
			this.tbSQLPW.Size = new System.Drawing.Size(288, 20);
			this.tbSQLPW.TabIndex = 13;
			this.tbSQLPW.Text = "";
			this.tbSQLPW.TextChanged += new System.EventHandler(this.tbSQLPW_TextChanged);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 12;
			this.label3.Text = "Enter SQL Password:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSQLUN
			// 
			this.tbSQLUN.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tbSQLUN.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbSQLUN.Location = new System.Drawing.Point(208, 72);
			this.tbSQLUN.Name = "tbSQLUN";
			this.tbSQLUN.Size = new System.Drawing.Size(288, 20);
			this.tbSQLUN.TabIndex = 11;
			this.tbSQLUN.Text = "";
			this.tbSQLUN.TextChanged += new System.EventHandler(this.tbSQLUN_TextChanged);
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(8, 72);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 16);
			this.label2.TabIndex = 10;
			this.label2.Text = "Enter SQL Username:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btConnect
			// 
			this.btConnect.Location = new System.Drawing.Point(208, 200);
			this.btConnect.Name = "btConnect";
			this.btConnect.Size = new System.Drawing.Size(288, 23);
			this.btConnect.TabIndex = 17;
			this.btConnect.Text = "Click to test SQL connection";
			this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(192, 16);
			this.label1.TabIndex = 6;
			this.label1.Text = "Select SQl Server or Enter IP address";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbSQL
			// 
			this.cbSQL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbSQL.BackColor = System.Drawing.Color.WhiteSmoke;
			this.cbSQL.Location = new System.Drawing.Point(208, 20);
			this.cbSQL.Name = "cbSQL";
			this.cbSQL.Size = new System.Drawing.Size(288, 21);
			this.cbSQL.TabIndex = 7;
			this.cbSQL.DropDown += new System.EventHandler(this.cbSQL_DropDown);
			this.cbSQL.SelectedIndexChanged += new System.EventHandler(this.cbSQL_SelectedIndexChanged);
			// 
			// OFDialog
			// 
			this.OFDialog.DefaultExt = "dat";
			this.OFDialog.FileName = "CodeDepot";
			this.OFDialog.Filter = "Snippet Database Files|*.dat";
			this.OFDialog.Title = "Open Local Snippet Database";
			// 
			// frmCodeDepot
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(584, 398);
			this.Controls.Add(this.tcMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmCodeDepot";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Code Depot";
			this.Load += new System.EventHandler(this.frmCodeDepot_Load);
			this.gbCodeView.ResumeLayout(false);
			this.gbCodeManager.ResumeLayout(false);
			this.gbDescription.ResumeLayout(false);
			this.tcMain.ResumeLayout(false);
			this.tpManager.ResumeLayout(false);
			this.tpSettings.ResumeLayout(false);
			this.gbSQL.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
