namespace EmgEyeBLE
{
  partial class FormMain
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
      this.ComboDevList = new System.Windows.Forms.ComboBox();
      this.CheckLink = new System.Windows.Forms.CheckBox();
      this.PanelOnOff = new System.Windows.Forms.Panel();
      this.LabelOnOff = new System.Windows.Forms.Label();
      this.ProgressAh = new System.Windows.Forms.ProgressBar();
      this.CheckAction = new System.Windows.Forms.CheckBox();
      this.CheckSave = new System.Windows.Forms.CheckBox();
      this.PanelUnitY = new System.Windows.Forms.TableLayoutPanel();
      this.LabelUnitY00 = new System.Windows.Forms.Label();
      this.LabelUnitY01 = new System.Windows.Forms.Label();
      this.LabelUnitY02 = new System.Windows.Forms.Label();
      this.LabelUnitY03 = new System.Windows.Forms.Label();
      this.LabelUnitY04 = new System.Windows.Forms.Label();
      this.PanelUnitX = new System.Windows.Forms.TableLayoutPanel();
      this.LabelUnitX00 = new System.Windows.Forms.Label();
      this.LabelUnitX01 = new System.Windows.Forms.Label();
      this.LabelUnitX02 = new System.Windows.Forms.Label();
      this.LabelUnitX03 = new System.Windows.Forms.Label();
      this.LabelUnitX04 = new System.Windows.Forms.Label();
      this.LabelUnitX05 = new System.Windows.Forms.Label();
      this.TimerDisp = new System.Windows.Forms.Timer(this.components);
      this.PicGraph = new System.Windows.Forms.PictureBox();
      this.TimerGraph = new System.Windows.Forms.Timer(this.components);
      this.PanelStart = new System.Windows.Forms.Panel();
      this.ProgressStart = new System.Windows.Forms.ProgressBar();
      this.LabelStart = new System.Windows.Forms.Label();
      this.PanelStop = new System.Windows.Forms.Panel();
      this.ProgressStop = new System.Windows.Forms.ProgressBar();
      this.LabelStop = new System.Windows.Forms.Label();
      this.MenuStrip = new System.Windows.Forms.MenuStrip();
      this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuClose = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuTool = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuOptionConf = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuOffsetCtrl = new System.Windows.Forms.ToolStripMenuItem();
      this.PanelConf = new System.Windows.Forms.Panel();
      this.ComboFrameRate = new System.Windows.Forms.ComboBox();
      this.LabelFrameRate = new System.Windows.Forms.Label();
      this.PanelSaveConf = new System.Windows.Forms.Panel();
      this.ProgressSaveConf = new System.Windows.Forms.ProgressBar();
      this.LabelSaveConf = new System.Windows.Forms.Label();
      this.ButtonClose = new System.Windows.Forms.Button();
      this.ButtonUpdate = new System.Windows.Forms.Button();
      this.ComboMode = new System.Windows.Forms.ComboBox();
      this.LabelMode = new System.Windows.Forms.Label();
      this.ComboFreq = new System.Windows.Forms.ComboBox();
      this.LabelFreq = new System.Windows.Forms.Label();
      this.ComboGain = new System.Windows.Forms.ComboBox();
      this.LabelGain = new System.Windows.Forms.Label();
      this.ButtonPath = new System.Windows.Forms.Button();
      this.TextPath = new System.Windows.Forms.TextBox();
      this.LabelPath = new System.Windows.Forms.Label();
      this.PanelMain = new System.Windows.Forms.Panel();
      this.PanelRelink = new System.Windows.Forms.Panel();
      this.ButtonRelinkCan = new System.Windows.Forms.Button();
      this.ProgressRelink = new System.Windows.Forms.ProgressBar();
      this.LabelRelink = new System.Windows.Forms.Label();
      this.PanelUnlink = new System.Windows.Forms.Panel();
      this.ProgressUnlink = new System.Windows.Forms.ProgressBar();
      this.LabelUnlink = new System.Windows.Forms.Label();
      this.PanelLink = new System.Windows.Forms.Panel();
      this.ProgressLink = new System.Windows.Forms.ProgressBar();
      this.LabelLink = new System.Windows.Forms.Label();
      this.PanelOffset = new System.Windows.Forms.Panel();
      this.ProgressOffset = new System.Windows.Forms.ProgressBar();
      this.LabelOffset = new System.Windows.Forms.Label();
      this.PanelReadConf = new System.Windows.Forms.Panel();
      this.ProgressReadConf = new System.Windows.Forms.ProgressBar();
      this.LabelReadConf = new System.Windows.Forms.Label();
      this.BgWorkerLink = new System.ComponentModel.BackgroundWorker();
      this.BgWorkerCmd = new System.ComponentModel.BackgroundWorker();
      this.TimerAh = new System.Windows.Forms.Timer(this.components);
      this.BgWorkerRelink = new System.ComponentModel.BackgroundWorker();
      this.ButtonStartCan = new System.Windows.Forms.Button();
      this.PanelOnOff.SuspendLayout();
      this.PanelUnitY.SuspendLayout();
      this.PanelUnitX.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PicGraph)).BeginInit();
      this.PanelStart.SuspendLayout();
      this.PanelStop.SuspendLayout();
      this.MenuStrip.SuspendLayout();
      this.PanelConf.SuspendLayout();
      this.PanelSaveConf.SuspendLayout();
      this.PanelMain.SuspendLayout();
      this.PanelRelink.SuspendLayout();
      this.PanelUnlink.SuspendLayout();
      this.PanelLink.SuspendLayout();
      this.PanelOffset.SuspendLayout();
      this.PanelReadConf.SuspendLayout();
      this.SuspendLayout();
      //
      // ComboDevList
      //
      this.ComboDevList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboDevList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ComboDevList.FormattingEnabled = true;
      this.ComboDevList.Location = new System.Drawing.Point(264, 4);
      this.ComboDevList.Name = "ComboDevList";
      this.ComboDevList.Size = new System.Drawing.Size(120, 24);
      this.ComboDevList.TabIndex = 4;
      this.ComboDevList.SelectedIndexChanged += new System.EventHandler(this.ComboDevList_SelectedIndexChanged);
      //
      // CheckLink
      //
      this.CheckLink.Appearance = System.Windows.Forms.Appearance.Button;
      this.CheckLink.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.CheckLink.Location = new System.Drawing.Point(187, 3);
      this.CheckLink.Name = "CheckLink";
      this.CheckLink.Size = new System.Drawing.Size(71, 26);
      this.CheckLink.TabIndex = 3;
      this.CheckLink.Text = "接続(&O)";
      this.CheckLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.CheckLink.UseVisualStyleBackColor = true;
      this.CheckLink.Click += new System.EventHandler(this.CheckLink_Click);
      //
      // PanelOnOff
      //
      this.PanelOnOff.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PanelOnOff.Controls.Add(this.LabelOnOff);
      this.PanelOnOff.Location = new System.Drawing.Point(3, 3);
      this.PanelOnOff.Name = "PanelOnOff";
      this.PanelOnOff.Size = new System.Drawing.Size(72, 26);
      this.PanelOnOff.TabIndex = 0;
      //
      // LabelOnOff
      //
      this.LabelOnOff.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelOnOff.ForeColor = System.Drawing.Color.White;
      this.LabelOnOff.Location = new System.Drawing.Point(-1, -1);
      this.LabelOnOff.Name = "LabelOnOff";
      this.LabelOnOff.Size = new System.Drawing.Size(72, 26);
      this.LabelOnOff.TabIndex = 1;
      this.LabelOnOff.Text = "Ver -.--";
      this.LabelOnOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // ProgressAh
      //
      this.ProgressAh.Location = new System.Drawing.Point(81, 3);
      this.ProgressAh.Name = "ProgressAh";
      this.ProgressAh.Size = new System.Drawing.Size(100, 26);
      this.ProgressAh.TabIndex = 2;
      this.ProgressAh.Value = 50;
      //
      // CheckAction
      //
      this.CheckAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.CheckAction.Appearance = System.Windows.Forms.Appearance.Button;
      this.CheckAction.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.CheckAction.Location = new System.Drawing.Point(627, 3);
      this.CheckAction.Name = "CheckAction";
      this.CheckAction.Size = new System.Drawing.Size(70, 26);
      this.CheckAction.TabIndex = 5;
      this.CheckAction.Text = "開始(&A)";
      this.CheckAction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.CheckAction.UseVisualStyleBackColor = true;
      this.CheckAction.Click += new System.EventHandler(this.CheckAction_Click);
      //
      // CheckSave
      //
      this.CheckSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.CheckSave.Appearance = System.Windows.Forms.Appearance.Button;
      this.CheckSave.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.CheckSave.Location = new System.Drawing.Point(703, 3);
      this.CheckSave.Name = "CheckSave";
      this.CheckSave.Size = new System.Drawing.Size(70, 26);
      this.CheckSave.TabIndex = 6;
      this.CheckSave.Text = "保存(&S)";
      this.CheckSave.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.CheckSave.UseVisualStyleBackColor = true;
      this.CheckSave.Click += new System.EventHandler(this.CheckSave_Click);
      //
      // PanelUnitY
      //
      this.PanelUnitY.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
      this.PanelUnitY.ColumnCount = 1;
      this.PanelUnitY.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.PanelUnitY.Controls.Add(this.LabelUnitY00, 0, 0);
      this.PanelUnitY.Controls.Add(this.LabelUnitY01, 0, 1);
      this.PanelUnitY.Controls.Add(this.LabelUnitY02, 0, 2);
      this.PanelUnitY.Controls.Add(this.LabelUnitY03, 0, 3);
      this.PanelUnitY.Controls.Add(this.LabelUnitY04, 0, 4);
      this.PanelUnitY.Location = new System.Drawing.Point(3, 35);
      this.PanelUnitY.Name = "PanelUnitY";
      this.PanelUnitY.RowCount = 5;
      this.PanelUnitY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
      this.PanelUnitY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
      this.PanelUnitY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
      this.PanelUnitY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
      this.PanelUnitY.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
      this.PanelUnitY.Size = new System.Drawing.Size(35, 354);
      this.PanelUnitY.TabIndex = 7;
      //
      // LabelUnitY00
      //
      this.LabelUnitY00.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelUnitY00.AutoSize = true;
      this.LabelUnitY00.Location = new System.Drawing.Point(3, 0);
      this.LabelUnitY00.Name = "LabelUnitY00";
      this.LabelUnitY00.Size = new System.Drawing.Size(29, 12);
      this.LabelUnitY00.TabIndex = 0;
      this.LabelUnitY00.Text = "4095";
      //
      // LabelUnitY01
      //
      this.LabelUnitY01.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.LabelUnitY01.AutoSize = true;
      this.LabelUnitY01.Location = new System.Drawing.Point(3, 82);
      this.LabelUnitY01.Name = "LabelUnitY01";
      this.LabelUnitY01.Size = new System.Drawing.Size(29, 12);
      this.LabelUnitY01.TabIndex = 0;
      this.LabelUnitY01.Text = "3071";
      //
      // LabelUnitY02
      //
      this.LabelUnitY02.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.LabelUnitY02.AutoSize = true;
      this.LabelUnitY02.Location = new System.Drawing.Point(3, 170);
      this.LabelUnitY02.Name = "LabelUnitY02";
      this.LabelUnitY02.Size = new System.Drawing.Size(29, 12);
      this.LabelUnitY02.TabIndex = 0;
      this.LabelUnitY02.Text = "2047";
      //
      // LabelUnitY03
      //
      this.LabelUnitY03.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.LabelUnitY03.AutoSize = true;
      this.LabelUnitY03.Location = new System.Drawing.Point(3, 258);
      this.LabelUnitY03.Name = "LabelUnitY03";
      this.LabelUnitY03.Size = new System.Drawing.Size(29, 12);
      this.LabelUnitY03.TabIndex = 0;
      this.LabelUnitY03.Text = "1023";
      //
      // LabelUnitY04
      //
      this.LabelUnitY04.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelUnitY04.AutoSize = true;
      this.LabelUnitY04.Location = new System.Drawing.Point(21, 342);
      this.LabelUnitY04.Name = "LabelUnitY04";
      this.LabelUnitY04.Size = new System.Drawing.Size(11, 12);
      this.LabelUnitY04.TabIndex = 0;
      this.LabelUnitY04.Text = "0";
      //
      // PanelUnitX
      //
      this.PanelUnitX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.PanelUnitX.ColumnCount = 6;
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 39.64094F));
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40.70139F));
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.PanelUnitX.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.65767F));
      this.PanelUnitX.Controls.Add(this.LabelUnitX00, 5, 0);
      this.PanelUnitX.Controls.Add(this.LabelUnitX01, 4, 0);
      this.PanelUnitX.Controls.Add(this.LabelUnitX02, 3, 0);
      this.PanelUnitX.Controls.Add(this.LabelUnitX03, 2, 0);
      this.PanelUnitX.Controls.Add(this.LabelUnitX04, 1, 0);
      this.PanelUnitX.Controls.Add(this.LabelUnitX05, 0, 0);
      this.PanelUnitX.Location = new System.Drawing.Point(37, 388);
      this.PanelUnitX.Name = "PanelUnitX";
      this.PanelUnitX.RowCount = 1;
      this.PanelUnitX.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.PanelUnitX.Size = new System.Drawing.Size(736, 15);
      this.PanelUnitX.TabIndex = 8;
      //
      // LabelUnitX00
      //
      this.LabelUnitX00.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelUnitX00.AutoSize = true;
      this.LabelUnitX00.Location = new System.Drawing.Point(660, 3);
      this.LabelUnitX00.Name = "LabelUnitX00";
      this.LabelUnitX00.Size = new System.Drawing.Size(73, 12);
      this.LabelUnitX00.TabIndex = 0;
      this.LabelUnitX00.Text = "経過時間(秒)";
      //
      // LabelUnitX01
      //
      this.LabelUnitX01.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelUnitX01.AutoSize = true;
      this.LabelUnitX01.Location = new System.Drawing.Point(584, 3);
      this.LabelUnitX01.Name = "LabelUnitX01";
      this.LabelUnitX01.Size = new System.Drawing.Size(17, 12);
      this.LabelUnitX01.TabIndex = 0;
      this.LabelUnitX01.Text = "01";
      //
      // LabelUnitX02
      //
      this.LabelUnitX02.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelUnitX02.AutoSize = true;
      this.LabelUnitX02.Location = new System.Drawing.Point(437, 3);
      this.LabelUnitX02.Name = "LabelUnitX02";
      this.LabelUnitX02.Size = new System.Drawing.Size(17, 12);
      this.LabelUnitX02.TabIndex = 0;
      this.LabelUnitX02.Text = "02";
      //
      // LabelUnitX03
      //
      this.LabelUnitX03.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelUnitX03.AutoSize = true;
      this.LabelUnitX03.Location = new System.Drawing.Point(290, 3);
      this.LabelUnitX03.Name = "LabelUnitX03";
      this.LabelUnitX03.Size = new System.Drawing.Size(17, 12);
      this.LabelUnitX03.TabIndex = 0;
      this.LabelUnitX03.Text = "03";
      //
      // LabelUnitX04
      //
      this.LabelUnitX04.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
      this.LabelUnitX04.AutoSize = true;
      this.LabelUnitX04.Location = new System.Drawing.Point(146, 3);
      this.LabelUnitX04.Name = "LabelUnitX04";
      this.LabelUnitX04.Size = new System.Drawing.Size(17, 12);
      this.LabelUnitX04.TabIndex = 0;
      this.LabelUnitX04.Text = "04";
      //
      // LabelUnitX05
      //
      this.LabelUnitX05.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.LabelUnitX05.AutoSize = true;
      this.LabelUnitX05.Location = new System.Drawing.Point(3, 3);
      this.LabelUnitX05.Name = "LabelUnitX05";
      this.LabelUnitX05.Size = new System.Drawing.Size(17, 12);
      this.LabelUnitX05.TabIndex = 0;
      this.LabelUnitX05.Text = "05";
      //
      // TimerDisp
      //
      this.TimerDisp.Enabled = true;
      this.TimerDisp.Interval = 800;
      this.TimerDisp.Tick += new System.EventHandler(this.TimerDisp_Tick);
      //
      // PicGraph
      //
      this.PicGraph.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.PicGraph.Location = new System.Drawing.Point(44, 35);
      this.PicGraph.Name = "PicGraph";
      this.PicGraph.Size = new System.Drawing.Size(729, 347);
      this.PicGraph.TabIndex = 9;
      this.PicGraph.TabStop = false;
      //
      // TimerGraph
      //
      this.TimerGraph.Enabled = true;
      this.TimerGraph.Tick += new System.EventHandler(this.TimerGraph_Tick);
      //
      // PanelStart
      //
      this.PanelStart.Controls.Add(this.ButtonStartCan);
      this.PanelStart.Controls.Add(this.ProgressStart);
      this.PanelStart.Controls.Add(this.LabelStart);
      this.PanelStart.Location = new System.Drawing.Point(44, 35);
      this.PanelStart.Name = "PanelStart";
      this.PanelStart.Size = new System.Drawing.Size(135, 121);
      this.PanelStart.TabIndex = 9;
      this.PanelStart.Visible = false;
      //
      // ProgressStart
      //
      this.ProgressStart.Location = new System.Drawing.Point(10, 52);
      this.ProgressStart.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
      this.ProgressStart.Name = "ProgressStart";
      this.ProgressStart.Size = new System.Drawing.Size(115, 23);
      this.ProgressStart.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressStart.TabIndex = 1;
      //
      // LabelStart
      //
      this.LabelStart.AutoSize = true;
      this.LabelStart.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelStart.Location = new System.Drawing.Point(10, 10);
      this.LabelStart.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelStart.Name = "LabelStart";
      this.LabelStart.Size = new System.Drawing.Size(115, 32);
      this.LabelStart.TabIndex = 0;
      this.LabelStart.Text = "開始中です・・・\r\nお待ち下さい";
      this.LabelStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // PanelStop
      //
      this.PanelStop.Controls.Add(this.ProgressStop);
      this.PanelStop.Controls.Add(this.LabelStop);
      this.PanelStop.Location = new System.Drawing.Point(182, 35);
      this.PanelStop.Name = "PanelStop";
      this.PanelStop.Size = new System.Drawing.Size(135, 85);
      this.PanelStop.TabIndex = 10;
      this.PanelStop.Visible = false;
      //
      // ProgressStop
      //
      this.ProgressStop.Location = new System.Drawing.Point(10, 52);
      this.ProgressStop.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressStop.Name = "ProgressStop";
      this.ProgressStop.Size = new System.Drawing.Size(115, 23);
      this.ProgressStop.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressStop.TabIndex = 1;
      //
      // LabelStop
      //
      this.LabelStop.AutoSize = true;
      this.LabelStop.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelStop.Location = new System.Drawing.Point(10, 10);
      this.LabelStop.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelStop.Name = "LabelStop";
      this.LabelStop.Size = new System.Drawing.Size(115, 32);
      this.LabelStop.TabIndex = 0;
      this.LabelStop.Text = "停止中です・・・\r\nお待ち下さい";
      this.LabelStop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // MenuStrip
      //
      this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuTool});
      this.MenuStrip.Location = new System.Drawing.Point(0, 0);
      this.MenuStrip.Name = "MenuStrip";
      this.MenuStrip.Size = new System.Drawing.Size(800, 29);
      this.MenuStrip.TabIndex = 12;
      this.MenuStrip.Text = "menuStrip1";
      //
      // MenuFile
      //
      this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuClose});
      this.MenuFile.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.MenuFile.Name = "MenuFile";
      this.MenuFile.Size = new System.Drawing.Size(85, 25);
      this.MenuFile.Text = "ファイル(&F)";
      //
      // MenuClose
      //
      this.MenuClose.Name = "MenuClose";
      this.MenuClose.Size = new System.Drawing.Size(138, 26);
      this.MenuClose.Text = "閉じる(&X)";
      this.MenuClose.Click += new System.EventHandler(this.Menu_Click);
      //
      // MenuTool
      //
      this.MenuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuOptionConf,
            this.MenuOffsetCtrl});
      this.MenuTool.Font = new System.Drawing.Font("Yu Gothic UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.MenuTool.Name = "MenuTool";
      this.MenuTool.Size = new System.Drawing.Size(75, 25);
      this.MenuTool.Text = "ツール(&T)";
      //
      // MenuOptionConf
      //
      this.MenuOptionConf.Name = "MenuOptionConf";
      this.MenuOptionConf.Size = new System.Drawing.Size(192, 26);
      this.MenuOptionConf.Text = "オプション設定(&S)";
      this.MenuOptionConf.Click += new System.EventHandler(this.Menu_Click);
      //
      // MenuOffsetCtrl
      //
      this.MenuOffsetCtrl.Name = "MenuOffsetCtrl";
      this.MenuOffsetCtrl.Size = new System.Drawing.Size(192, 26);
      this.MenuOffsetCtrl.Text = "オフセット調整(&O)";
      this.MenuOffsetCtrl.Click += new System.EventHandler(this.Menu_Click);
      //
      // PanelConf
      //
      this.PanelConf.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.PanelConf.Controls.Add(this.ComboFrameRate);
      this.PanelConf.Controls.Add(this.LabelFrameRate);
      this.PanelConf.Controls.Add(this.PanelSaveConf);
      this.PanelConf.Controls.Add(this.ButtonClose);
      this.PanelConf.Controls.Add(this.ButtonUpdate);
      this.PanelConf.Controls.Add(this.ComboMode);
      this.PanelConf.Controls.Add(this.LabelMode);
      this.PanelConf.Controls.Add(this.ComboFreq);
      this.PanelConf.Controls.Add(this.LabelFreq);
      this.PanelConf.Controls.Add(this.ComboGain);
      this.PanelConf.Controls.Add(this.LabelGain);
      this.PanelConf.Controls.Add(this.ButtonPath);
      this.PanelConf.Controls.Add(this.TextPath);
      this.PanelConf.Controls.Add(this.LabelPath);
      this.PanelConf.Location = new System.Drawing.Point(12, 32);
      this.PanelConf.Name = "PanelConf";
      this.PanelConf.Size = new System.Drawing.Size(776, 406);
      this.PanelConf.TabIndex = 1;
      this.PanelConf.Visible = false;
      //
      // ComboFrameRate
      //
      this.ComboFrameRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboFrameRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboFrameRate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ComboFrameRate.FormattingEnabled = true;
      this.ComboFrameRate.Items.AddRange(new object[] {
            "10",
            "9",
            "8",
            "7",
            "6",
            "5",
            "4",
            "3",
            "2",
            "1"});
      this.ComboFrameRate.Location = new System.Drawing.Point(652, 125);
      this.ComboFrameRate.Name = "ComboFrameRate";
      this.ComboFrameRate.Size = new System.Drawing.Size(121, 24);
      this.ComboFrameRate.TabIndex = 10;
      //
      // LabelFrameRate
      //
      this.LabelFrameRate.AutoSize = true;
      this.LabelFrameRate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelFrameRate.Location = new System.Drawing.Point(3, 128);
      this.LabelFrameRate.Name = "LabelFrameRate";
      this.LabelFrameRate.Size = new System.Drawing.Size(101, 16);
      this.LabelFrameRate.TabIndex = 9;
      this.LabelFrameRate.Text = "フレームレート：";
      //
      // PanelSaveConf
      //
      this.PanelSaveConf.Controls.Add(this.ProgressSaveConf);
      this.PanelSaveConf.Controls.Add(this.LabelSaveConf);
      this.PanelSaveConf.Location = new System.Drawing.Point(3, 175);
      this.PanelSaveConf.Name = "PanelSaveConf";
      this.PanelSaveConf.Size = new System.Drawing.Size(135, 85);
      this.PanelSaveConf.TabIndex = 11;
      this.PanelSaveConf.Visible = false;
      //
      // ProgressSaveConf
      //
      this.ProgressSaveConf.Location = new System.Drawing.Point(10, 52);
      this.ProgressSaveConf.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressSaveConf.Name = "ProgressSaveConf";
      this.ProgressSaveConf.Size = new System.Drawing.Size(115, 23);
      this.ProgressSaveConf.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressSaveConf.TabIndex = 1;
      //
      // LabelSaveConf
      //
      this.LabelSaveConf.AutoSize = true;
      this.LabelSaveConf.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelSaveConf.Location = new System.Drawing.Point(10, 10);
      this.LabelSaveConf.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelSaveConf.Name = "LabelSaveConf";
      this.LabelSaveConf.Size = new System.Drawing.Size(115, 32);
      this.LabelSaveConf.TabIndex = 0;
      this.LabelSaveConf.Text = "設定中です・・・\r\nお待ち下さい";
      this.LabelSaveConf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // ButtonClose
      //
      this.ButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonClose.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ButtonClose.Location = new System.Drawing.Point(695, 377);
      this.ButtonClose.Name = "ButtonClose";
      this.ButtonClose.Size = new System.Drawing.Size(78, 26);
      this.ButtonClose.TabIndex = 13;
      this.ButtonClose.Text = "閉じる(&X)";
      this.ButtonClose.UseVisualStyleBackColor = true;
      this.ButtonClose.Click += new System.EventHandler(this.ButtonClose_Click);
      //
      // ButtonUpdate
      //
      this.ButtonUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonUpdate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ButtonUpdate.Location = new System.Drawing.Point(614, 377);
      this.ButtonUpdate.Name = "ButtonUpdate";
      this.ButtonUpdate.Size = new System.Drawing.Size(75, 26);
      this.ButtonUpdate.TabIndex = 12;
      this.ButtonUpdate.Text = "更新(&U)";
      this.ButtonUpdate.UseVisualStyleBackColor = true;
      this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
      //
      // ComboMode
      //
      this.ComboMode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboMode.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ComboMode.FormattingEnabled = true;
      this.ComboMode.Items.AddRange(new object[] {
            "通常データ",
            "RMS(時定数01)",
            "RMS(時定数02)",
            "RMS(時定数04)",
            "RMS(時定数08)",
            "RMS(時定数16)",
            "RMS(時定数32)"});
      this.ComboMode.Location = new System.Drawing.Point(643, 95);
      this.ComboMode.Name = "ComboMode";
      this.ComboMode.Size = new System.Drawing.Size(130, 24);
      this.ComboMode.TabIndex = 8;
      //
      // LabelMode
      //
      this.LabelMode.AutoSize = true;
      this.LabelMode.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelMode.Location = new System.Drawing.Point(3, 98);
      this.LabelMode.Name = "LabelMode";
      this.LabelMode.Size = new System.Drawing.Size(112, 16);
      this.LabelMode.TabIndex = 7;
      this.LabelMode.Text = "RMS（時定数）：";
      //
      // ComboFreq
      //
      this.ComboFreq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboFreq.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ComboFreq.FormattingEnabled = true;
      this.ComboFreq.Items.AddRange(new object[] {
            "500Hz",
            "200Hz"});
      this.ComboFreq.Location = new System.Drawing.Point(693, 65);
      this.ComboFreq.Name = "ComboFreq";
      this.ComboFreq.Size = new System.Drawing.Size(80, 24);
      this.ComboFreq.TabIndex = 6;
      //
      // LabelFreq
      //
      this.LabelFreq.AutoSize = true;
      this.LabelFreq.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelFreq.Location = new System.Drawing.Point(3, 68);
      this.LabelFreq.Name = "LabelFreq";
      this.LabelFreq.Size = new System.Drawing.Size(64, 16);
      this.LabelFreq.TabIndex = 5;
      this.LabelFreq.Text = "周波数：";
      //
      // ComboGain
      //
      this.ComboGain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ComboGain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboGain.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ComboGain.FormattingEnabled = true;
      this.ComboGain.Items.AddRange(new object[] {
            "×500",
            "×1000",
            "×2500",
            "×5000",
            "×7500",
            "×10000"});
      this.ComboGain.Location = new System.Drawing.Point(693, 35);
      this.ComboGain.Name = "ComboGain";
      this.ComboGain.Size = new System.Drawing.Size(80, 24);
      this.ComboGain.TabIndex = 4;
      //
      // LabelGain
      //
      this.LabelGain.AutoSize = true;
      this.LabelGain.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelGain.Location = new System.Drawing.Point(4, 38);
      this.LabelGain.Name = "LabelGain";
      this.LabelGain.Size = new System.Drawing.Size(64, 16);
      this.LabelGain.TabIndex = 3;
      this.LabelGain.Text = "増幅率：";
      //
      // ButtonPath
      //
      this.ButtonPath.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ButtonPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ButtonPath.Location = new System.Drawing.Point(698, 3);
      this.ButtonPath.Name = "ButtonPath";
      this.ButtonPath.Size = new System.Drawing.Size(75, 26);
      this.ButtonPath.TabIndex = 2;
      this.ButtonPath.Text = "参照(&R)";
      this.ButtonPath.UseVisualStyleBackColor = true;
      this.ButtonPath.Click += new System.EventHandler(this.ButtonPath_Click);
      //
      // TextPath
      //
      this.TextPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.TextPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.TextPath.Location = new System.Drawing.Point(74, 3);
      this.TextPath.Name = "TextPath";
      this.TextPath.ReadOnly = true;
      this.TextPath.Size = new System.Drawing.Size(618, 23);
      this.TextPath.TabIndex = 1;
      //
      // LabelPath
      //
      this.LabelPath.AutoSize = true;
      this.LabelPath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelPath.Location = new System.Drawing.Point(4, 6);
      this.LabelPath.Name = "LabelPath";
      this.LabelPath.Size = new System.Drawing.Size(64, 16);
      this.LabelPath.TabIndex = 0;
      this.LabelPath.Text = "保存先：";
      //
      // PanelMain
      //
      this.PanelMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.PanelMain.Controls.Add(this.PanelRelink);
      this.PanelMain.Controls.Add(this.PanelUnlink);
      this.PanelMain.Controls.Add(this.PanelLink);
      this.PanelMain.Controls.Add(this.PanelOffset);
      this.PanelMain.Controls.Add(this.PanelReadConf);
      this.PanelMain.Controls.Add(this.PanelOnOff);
      this.PanelMain.Controls.Add(this.ComboDevList);
      this.PanelMain.Controls.Add(this.PanelStop);
      this.PanelMain.Controls.Add(this.PanelStart);
      this.PanelMain.Controls.Add(this.CheckLink);
      this.PanelMain.Controls.Add(this.PicGraph);
      this.PanelMain.Controls.Add(this.ProgressAh);
      this.PanelMain.Controls.Add(this.PanelUnitX);
      this.PanelMain.Controls.Add(this.CheckAction);
      this.PanelMain.Controls.Add(this.PanelUnitY);
      this.PanelMain.Controls.Add(this.CheckSave);
      this.PanelMain.Location = new System.Drawing.Point(12, 32);
      this.PanelMain.Name = "PanelMain";
      this.PanelMain.Size = new System.Drawing.Size(776, 406);
      this.PanelMain.TabIndex = 0;
      //
      // PanelRelink
      //
      this.PanelRelink.Controls.Add(this.ButtonRelinkCan);
      this.PanelRelink.Controls.Add(this.ProgressRelink);
      this.PanelRelink.Controls.Add(this.LabelRelink);
      this.PanelRelink.Location = new System.Drawing.Point(320, 159);
      this.PanelRelink.Name = "PanelRelink";
      this.PanelRelink.Size = new System.Drawing.Size(152, 121);
      this.PanelRelink.TabIndex = 15;
      this.PanelRelink.Visible = false;
      //
      // ButtonRelinkCan
      //
      this.ButtonRelinkCan.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ButtonRelinkCan.Location = new System.Drawing.Point(26, 85);
      this.ButtonRelinkCan.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ButtonRelinkCan.Name = "ButtonRelinkCan";
      this.ButtonRelinkCan.Size = new System.Drawing.Size(101, 26);
      this.ButtonRelinkCan.TabIndex = 2;
      this.ButtonRelinkCan.Text = "キャンセル(&C)";
      this.ButtonRelinkCan.UseVisualStyleBackColor = true;
      this.ButtonRelinkCan.Click += new System.EventHandler(this.ButtonRelinkCan_Click);
      //
      // ProgressRelink
      //
      this.ProgressRelink.Location = new System.Drawing.Point(10, 52);
      this.ProgressRelink.Margin = new System.Windows.Forms.Padding(10, 5, 10, 5);
      this.ProgressRelink.Name = "ProgressRelink";
      this.ProgressRelink.Size = new System.Drawing.Size(132, 23);
      this.ProgressRelink.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressRelink.TabIndex = 1;
      //
      // LabelRelink
      //
      this.LabelRelink.AutoSize = true;
      this.LabelRelink.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelRelink.Location = new System.Drawing.Point(10, 10);
      this.LabelRelink.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelRelink.Name = "LabelRelink";
      this.LabelRelink.Size = new System.Drawing.Size(132, 32);
      this.LabelRelink.TabIndex = 0;
      this.LabelRelink.Text = "再接続中です・・・\r\nお待ち下さい";
      this.LabelRelink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // PanelUnlink
      //
      this.PanelUnlink.Controls.Add(this.ProgressUnlink);
      this.PanelUnlink.Controls.Add(this.LabelUnlink);
      this.PanelUnlink.Location = new System.Drawing.Point(182, 159);
      this.PanelUnlink.Name = "PanelUnlink";
      this.PanelUnlink.Size = new System.Drawing.Size(135, 85);
      this.PanelUnlink.TabIndex = 14;
      this.PanelUnlink.Visible = false;
      //
      // ProgressUnlink
      //
      this.ProgressUnlink.Location = new System.Drawing.Point(10, 52);
      this.ProgressUnlink.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressUnlink.Name = "ProgressUnlink";
      this.ProgressUnlink.Size = new System.Drawing.Size(115, 23);
      this.ProgressUnlink.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressUnlink.TabIndex = 1;
      //
      // LabelUnlink
      //
      this.LabelUnlink.AutoSize = true;
      this.LabelUnlink.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelUnlink.Location = new System.Drawing.Point(10, 10);
      this.LabelUnlink.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelUnlink.Name = "LabelUnlink";
      this.LabelUnlink.Size = new System.Drawing.Size(115, 32);
      this.LabelUnlink.TabIndex = 0;
      this.LabelUnlink.Text = "切断中です・・・\r\nお待ち下さい";
      this.LabelUnlink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // PanelLink
      //
      this.PanelLink.Controls.Add(this.ProgressLink);
      this.PanelLink.Controls.Add(this.LabelLink);
      this.PanelLink.Location = new System.Drawing.Point(44, 159);
      this.PanelLink.Name = "PanelLink";
      this.PanelLink.Size = new System.Drawing.Size(135, 85);
      this.PanelLink.TabIndex = 13;
      this.PanelLink.Visible = false;
      //
      // ProgressLink
      //
      this.ProgressLink.Location = new System.Drawing.Point(10, 52);
      this.ProgressLink.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressLink.Name = "ProgressLink";
      this.ProgressLink.Size = new System.Drawing.Size(115, 23);
      this.ProgressLink.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressLink.TabIndex = 1;
      //
      // LabelLink
      //
      this.LabelLink.AutoSize = true;
      this.LabelLink.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelLink.Location = new System.Drawing.Point(10, 10);
      this.LabelLink.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelLink.Name = "LabelLink";
      this.LabelLink.Size = new System.Drawing.Size(115, 32);
      this.LabelLink.TabIndex = 0;
      this.LabelLink.Text = "接続中です・・・\r\nお待ち下さい";
      this.LabelLink.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // PanelOffset
      //
      this.PanelOffset.Controls.Add(this.ProgressOffset);
      this.PanelOffset.Controls.Add(this.LabelOffset);
      this.PanelOffset.Location = new System.Drawing.Point(473, 35);
      this.PanelOffset.Name = "PanelOffset";
      this.PanelOffset.Size = new System.Drawing.Size(196, 85);
      this.PanelOffset.TabIndex = 12;
      this.PanelOffset.Visible = false;
      //
      // ProgressOffset
      //
      this.ProgressOffset.Location = new System.Drawing.Point(10, 52);
      this.ProgressOffset.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressOffset.Maximum = 60;
      this.ProgressOffset.Name = "ProgressOffset";
      this.ProgressOffset.Size = new System.Drawing.Size(176, 23);
      this.ProgressOffset.Step = 1;
      this.ProgressOffset.TabIndex = 1;
      //
      // LabelOffset
      //
      this.LabelOffset.AutoSize = true;
      this.LabelOffset.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelOffset.Location = new System.Drawing.Point(10, 10);
      this.LabelOffset.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelOffset.Name = "LabelOffset";
      this.LabelOffset.Size = new System.Drawing.Size(176, 32);
      this.LabelOffset.TabIndex = 0;
      this.LabelOffset.Text = "オフセット調整中です・・・\r\nお待ち下さい";
      this.LabelOffset.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // PanelReadConf
      //
      this.PanelReadConf.Controls.Add(this.ProgressReadConf);
      this.PanelReadConf.Controls.Add(this.LabelReadConf);
      this.PanelReadConf.Location = new System.Drawing.Point(320, 35);
      this.PanelReadConf.Name = "PanelReadConf";
      this.PanelReadConf.Size = new System.Drawing.Size(150, 85);
      this.PanelReadConf.TabIndex = 11;
      this.PanelReadConf.Visible = false;
      //
      // ProgressReadConf
      //
      this.ProgressReadConf.Location = new System.Drawing.Point(10, 52);
      this.ProgressReadConf.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ProgressReadConf.Name = "ProgressReadConf";
      this.ProgressReadConf.Size = new System.Drawing.Size(130, 23);
      this.ProgressReadConf.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
      this.ProgressReadConf.TabIndex = 1;
      //
      // LabelReadConf
      //
      this.LabelReadConf.AutoSize = true;
      this.LabelReadConf.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.LabelReadConf.Location = new System.Drawing.Point(10, 10);
      this.LabelReadConf.Margin = new System.Windows.Forms.Padding(10, 10, 10, 5);
      this.LabelReadConf.Name = "LabelReadConf";
      this.LabelReadConf.Size = new System.Drawing.Size(130, 32);
      this.LabelReadConf.TabIndex = 0;
      this.LabelReadConf.Text = "読込み中です・・・\r\nお待ち下さい";
      this.LabelReadConf.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      //
      // BgWorkerLink
      //
      this.BgWorkerLink.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorkerLink_DoWork);
      //
      // BgWorkerCmd
      //
      this.BgWorkerCmd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorkerCmd_DoWork);
      //
      // TimerAh
      //
      this.TimerAh.Enabled = true;
      this.TimerAh.Interval = 2000;
      this.TimerAh.Tick += new System.EventHandler(this.TimerAh_Tick);
      //
      // BgWorkerRelink
      //
      this.BgWorkerRelink.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BgWorkerRelink_DoWork);
      //
      // ButtonStartCan
      //
      this.ButtonStartCan.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
      this.ButtonStartCan.Location = new System.Drawing.Point(16, 85);
      this.ButtonStartCan.Margin = new System.Windows.Forms.Padding(10, 5, 10, 10);
      this.ButtonStartCan.Name = "ButtonStartCan";
      this.ButtonStartCan.Size = new System.Drawing.Size(101, 26);
      this.ButtonStartCan.TabIndex = 2;
      this.ButtonStartCan.Text = "キャンセル(&C)";
      this.ButtonStartCan.UseVisualStyleBackColor = true;
      this.ButtonStartCan.Click += new System.EventHandler(this.ButtonStartCan_Click);
      //
      // FormMain
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(800, 450);
      this.Controls.Add(this.PanelMain);
      this.Controls.Add(this.PanelConf);
      this.Controls.Add(this.MenuStrip);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this.MenuStrip;
      this.Name = "FormMain";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "筋電アンプⅡ";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
      this.Shown += new System.EventHandler(this.FormMain_Shown);
      this.Resize += new System.EventHandler(this.FormMain_Resize);
      this.PanelOnOff.ResumeLayout(false);
      this.PanelUnitY.ResumeLayout(false);
      this.PanelUnitY.PerformLayout();
      this.PanelUnitX.ResumeLayout(false);
      this.PanelUnitX.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.PicGraph)).EndInit();
      this.PanelStart.ResumeLayout(false);
      this.PanelStart.PerformLayout();
      this.PanelStop.ResumeLayout(false);
      this.PanelStop.PerformLayout();
      this.MenuStrip.ResumeLayout(false);
      this.MenuStrip.PerformLayout();
      this.PanelConf.ResumeLayout(false);
      this.PanelConf.PerformLayout();
      this.PanelSaveConf.ResumeLayout(false);
      this.PanelSaveConf.PerformLayout();
      this.PanelMain.ResumeLayout(false);
      this.PanelRelink.ResumeLayout(false);
      this.PanelRelink.PerformLayout();
      this.PanelUnlink.ResumeLayout(false);
      this.PanelUnlink.PerformLayout();
      this.PanelLink.ResumeLayout(false);
      this.PanelLink.PerformLayout();
      this.PanelOffset.ResumeLayout(false);
      this.PanelOffset.PerformLayout();
      this.PanelReadConf.ResumeLayout(false);
      this.PanelReadConf.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.ComboBox ComboDevList;
    private System.Windows.Forms.CheckBox CheckLink;
    private System.Windows.Forms.Panel PanelOnOff;
    private System.Windows.Forms.ProgressBar ProgressAh;
    private System.Windows.Forms.CheckBox CheckAction;
    private System.Windows.Forms.CheckBox CheckSave;
    private System.Windows.Forms.TableLayoutPanel PanelUnitY;
    private System.Windows.Forms.Label LabelUnitY04;
    private System.Windows.Forms.Label LabelUnitY03;
    private System.Windows.Forms.Label LabelUnitY02;
    private System.Windows.Forms.Label LabelUnitY01;
    private System.Windows.Forms.Label LabelUnitY00;
    private System.Windows.Forms.TableLayoutPanel PanelUnitX;
    private System.Windows.Forms.Label LabelUnitX00;
    private System.Windows.Forms.Label LabelUnitX01;
    private System.Windows.Forms.Label LabelUnitX02;
    private System.Windows.Forms.Label LabelUnitX03;
    private System.Windows.Forms.Label LabelUnitX04;
    private System.Windows.Forms.Label LabelUnitX05;
    private System.Windows.Forms.Timer TimerDisp;
    private System.Windows.Forms.PictureBox PicGraph;
    private System.Windows.Forms.Timer TimerGraph;
    private System.Windows.Forms.Panel PanelStart;
    private System.Windows.Forms.ProgressBar ProgressStart;
    private System.Windows.Forms.Label LabelStart;
    private System.Windows.Forms.Panel PanelStop;
    private System.Windows.Forms.ProgressBar ProgressStop;
    private System.Windows.Forms.Label LabelStop;
    private System.Windows.Forms.MenuStrip MenuStrip;
    private System.Windows.Forms.ToolStripMenuItem MenuFile;
    private System.Windows.Forms.ToolStripMenuItem MenuClose;
    private System.Windows.Forms.ToolStripMenuItem MenuTool;
    private System.Windows.Forms.ToolStripMenuItem MenuOptionConf;
    private System.Windows.Forms.ToolStripMenuItem MenuOffsetCtrl;
    private System.Windows.Forms.Panel PanelConf;
    private System.Windows.Forms.Button ButtonClose;
    private System.Windows.Forms.Button ButtonUpdate;
    private System.Windows.Forms.ComboBox ComboMode;
    private System.Windows.Forms.Label LabelMode;
    private System.Windows.Forms.ComboBox ComboFreq;
    private System.Windows.Forms.Label LabelFreq;
    private System.Windows.Forms.ComboBox ComboGain;
    private System.Windows.Forms.Label LabelGain;
    private System.Windows.Forms.Button ButtonPath;
    private System.Windows.Forms.TextBox TextPath;
    private System.Windows.Forms.Label LabelPath;
    private System.Windows.Forms.Panel PanelMain;
    private System.Windows.Forms.Panel PanelSaveConf;
    private System.Windows.Forms.ProgressBar ProgressSaveConf;
    private System.Windows.Forms.Label LabelSaveConf;
    private System.Windows.Forms.Panel PanelReadConf;
    private System.Windows.Forms.ProgressBar ProgressReadConf;
    private System.Windows.Forms.Label LabelReadConf;
    private System.Windows.Forms.Panel PanelOffset;
    private System.Windows.Forms.ProgressBar ProgressOffset;
    private System.Windows.Forms.Label LabelOffset;
    private System.Windows.Forms.Panel PanelUnlink;
    private System.Windows.Forms.ProgressBar ProgressUnlink;
    private System.Windows.Forms.Label LabelUnlink;
    private System.Windows.Forms.Panel PanelLink;
    private System.Windows.Forms.ProgressBar ProgressLink;
    private System.Windows.Forms.Label LabelLink;
    private System.ComponentModel.BackgroundWorker BgWorkerLink;
    private System.Windows.Forms.Label LabelOnOff;
    private System.ComponentModel.BackgroundWorker BgWorkerCmd;
    private System.Windows.Forms.Timer TimerAh;
    private System.ComponentModel.BackgroundWorker BgWorkerRelink;
    private System.Windows.Forms.Panel PanelRelink;
    private System.Windows.Forms.ProgressBar ProgressRelink;
    private System.Windows.Forms.Label LabelRelink;
    private System.Windows.Forms.ComboBox ComboFrameRate;
    private System.Windows.Forms.Label LabelFrameRate;
    private System.Windows.Forms.Button ButtonRelinkCan;
    private System.Windows.Forms.Button ButtonStartCan;
  }
}
