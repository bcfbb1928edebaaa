/*
 * Hosts the maze screen, a status panel and a log, and turns menu commands into calls on one
 * MazeGameConsole that draws into the picture box. Each time a menu opens, its items are enabled
 * from the console's Can flags. Actions that change the maze call MazeChanged, which resizes the
 * screen, repaints it and updates the title. A timer redraws the status and the explorer list four
 * times a second, sorted by the last clicked column, while the console sends explorer messages
 * back through IEngineRecorder. Recent map paths live in the console's list, newest first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.EmbeddedEngine;
using GrapeCity.Competition.Maze.Engine.Explorers;
using GrapeCity.Competition.Maze.Utils;
using MAZESPACE;

namespace GrapeCity.Competition.Maze.UI
{
	/// <summary>
	/// The main window: the maze screen, the status of the maze and its explorers, and the log of
	/// what the explorers say. Its menus drive the MazeGameConsole made on the screen.
	/// </summary>
	internal class MazeGameForm : Form, IEngineRecorder
	{
		private MenuStrip menuStrip;
		private ToolStripMenuItem menuFile;
		private ToolStripMenuItem menuNew;
		private ToolStripMenuItem menuOpen;
		private ToolStripMenuItem menuSave;
		private ToolStripMenuItem menuSaveAs;
		private ToolStripMenuItem menuRecent;
		private ToolStripSeparator menuFileSeparator;
		private ToolStripMenuItem menuExit;
		private ToolStripMenuItem menuGame;
		private ToolStripMenuItem menuGenerate;
		private ToolStripMenuItem menuExplorers;
		private ToolStripSeparator menuGameSeparator1;
		private ToolStripMenuItem menuRun;
		private ToolStripMenuItem menuPause;
		private ToolStripMenuItem menuStop;
		private ToolStripSeparator menuGameSeparator2;
		private ToolStripMenuItem menuBlockColors;
		private ToolStrip toolStrip;
		private ToolStripLabel labelDelay;
		private ToolStripComboBox comboDelay;
		private SplitContainer splitMain;
		private Panel panelScreen;
		private PictureBox pictureScreen;
		private SplitContainer splitStatus;
		private Label labelStatus;
		private ListView listExplorers;
		private ColumnHeader columnName;
		private ColumnHeader columnSteps;
		private ColumnHeader columnLooks;
		private ColumnHeader columnBlocks;
		private ColumnHeader columnX;
		private ColumnHeader columnY;
		private ListBox listLog;
		private Timer timerStatus;
		private OpenFileDialog openMazeDialog;
		private SaveFileDialog saveMazeDialog;
		private readonly MazeGameConsole console;
		/// <summary>
		/// Names the MazeExplorer property that sorts the explorer list; it comes from the header
		/// of the clicked column.
		/// </summary>
		private string sortProperty = "Name";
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
			components = new System.ComponentModel.Container();
			menuStrip = new MenuStrip();
			menuFile = new ToolStripMenuItem();
			menuNew = new ToolStripMenuItem();
			menuOpen = new ToolStripMenuItem();
			menuSave = new ToolStripMenuItem();
			menuSaveAs = new ToolStripMenuItem();
			menuRecent = new ToolStripMenuItem();
			menuFileSeparator = new ToolStripSeparator();
			menuExit = new ToolStripMenuItem();
			menuGame = new ToolStripMenuItem();
			menuGenerate = new ToolStripMenuItem();
			menuExplorers = new ToolStripMenuItem();
			menuGameSeparator1 = new ToolStripSeparator();
			menuRun = new ToolStripMenuItem();
			menuPause = new ToolStripMenuItem();
			menuStop = new ToolStripMenuItem();
			menuGameSeparator2 = new ToolStripSeparator();
			menuBlockColors = new ToolStripMenuItem();
			toolStrip = new ToolStrip();
			labelDelay = new ToolStripLabel();
			comboDelay = new ToolStripComboBox();
			splitMain = new SplitContainer();
			panelScreen = new Panel();
			pictureScreen = new PictureBox();
			splitStatus = new SplitContainer();
			labelStatus = new Label();
			listExplorers = new ListView();
			columnName = new ColumnHeader();
			columnSteps = new ColumnHeader();
			columnLooks = new ColumnHeader();
			columnBlocks = new ColumnHeader();
			columnX = new ColumnHeader();
			columnY = new ColumnHeader();
			listLog = new ListBox();
			timerStatus = new Timer(components);
			openMazeDialog = new OpenFileDialog();
			saveMazeDialog = new SaveFileDialog();
			menuStrip.SuspendLayout();
			toolStrip.SuspendLayout();
			splitMain.Panel1.SuspendLayout();
			splitMain.Panel2.SuspendLayout();
			splitMain.SuspendLayout();
			panelScreen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pictureScreen).BeginInit();
			splitStatus.Panel1.SuspendLayout();
			splitStatus.Panel2.SuspendLayout();
			splitStatus.SuspendLayout();
			SuspendLayout();
			// 
			// menuStrip
			// 
			menuStrip.Items.AddRange(new ToolStripItem[] { menuFile, menuGame });
			menuStrip.Location = new Point(0, 0);
			menuStrip.Name = "menuStrip";
			menuStrip.Size = new Size(900, 24);
			menuStrip.TabIndex = 0;
			// 
			// menuFile
			// 
			menuFile.DropDownItems.AddRange(new ToolStripItem[]
				{ menuNew, menuOpen, menuSave, menuSaveAs, menuRecent, menuFileSeparator, menuExit });
			menuFile.Name = "menuFile";
			menuFile.Text = "&File";
			menuFile.DropDownOpening += menu_DropDownOpening;
			// 
			// menuNew
			// 
			menuNew.Name = "menuNew";
			menuNew.Text = "&New...";
			menuNew.Click += menuNew_Click;
			// 
			// menuOpen
			// 
			menuOpen.Name = "menuOpen";
			menuOpen.Text = "&Open...";
			menuOpen.Click += menuOpen_Click;
			// 
			// menuSave
			// 
			menuSave.Name = "menuSave";
			menuSave.Text = "&Save";
			menuSave.Click += menuSave_Click;
			// 
			// menuSaveAs
			// 
			menuSaveAs.Name = "menuSaveAs";
			menuSaveAs.Text = "Save &As...";
			menuSaveAs.Click += menuSaveAs_Click;
			// 
			// menuRecent
			// 
			menuRecent.Name = "menuRecent";
			menuRecent.Text = "&Recent Maps";
			// 
			// menuFileSeparator
			// 
			menuFileSeparator.Name = "menuFileSeparator";
			// 
			// menuExit
			// 
			menuExit.Name = "menuExit";
			menuExit.Text = "E&xit";
			menuExit.Click += menuExit_Click;
			// 
			// menuGame
			// 
			menuGame.DropDownItems.AddRange(new ToolStripItem[]
				{
					menuGenerate, menuExplorers, menuGameSeparator1, menuRun, menuPause, menuStop,
					menuGameSeparator2, menuBlockColors
				});
			menuGame.Name = "menuGame";
			menuGame.Text = "&Game";
			menuGame.DropDownOpening += menu_DropDownOpening;
			// 
			// menuGenerate
			// 
			menuGenerate.Name = "menuGenerate";
			menuGenerate.Text = "&Generate...";
			menuGenerate.Click += menuGenerate_Click;
			// 
			// menuExplorers
			// 
			menuExplorers.Name = "menuExplorers";
			menuExplorers.Text = "&Explorers...";
			menuExplorers.Click += menuExplorers_Click;
			// 
			// menuGameSeparator1
			// 
			menuGameSeparator1.Name = "menuGameSeparator1";
			// 
			// menuRun
			// 
			menuRun.Name = "menuRun";
			menuRun.Text = "&Run";
			menuRun.Click += menuRun_Click;
			// 
			// menuPause
			// 
			menuPause.Name = "menuPause";
			menuPause.Text = "&Pause";
			menuPause.Click += menuPause_Click;
			// 
			// menuStop
			// 
			menuStop.Name = "menuStop";
			menuStop.Text = "S&top";
			menuStop.Click += menuStop_Click;
			// 
			// menuGameSeparator2
			// 
			menuGameSeparator2.Name = "menuGameSeparator2";
			// 
			// menuBlockColors
			// 
			menuBlockColors.Name = "menuBlockColors";
			menuBlockColors.Text = "&Block Colors...";
			menuBlockColors.Click += menuBlockColors_Click;
			// 
			// toolStrip
			// 
			toolStrip.Items.AddRange(new ToolStripItem[] { labelDelay, comboDelay });
			toolStrip.Location = new Point(0, 24);
			toolStrip.Name = "toolStrip";
			toolStrip.Size = new Size(900, 25);
			toolStrip.TabIndex = 1;
			// 
			// labelDelay
			// 
			labelDelay.Name = "labelDelay";
			labelDelay.Text = "Delay (ms):";
			// 
			// comboDelay
			// 
			comboDelay.Items.AddRange(new object[] { "0", "25", "50", "100", "200", "500" });
			comboDelay.Name = "comboDelay";
			comboDelay.Size = new Size(75, 25);
			comboDelay.Text = "100";
			// 
			// splitMain
			// 
			splitMain.Dock = DockStyle.Fill;
			splitMain.Location = new Point(0, 49);
			splitMain.Name = "splitMain";
			splitMain.Panel1.Controls.Add(panelScreen);
			splitMain.Panel2.Controls.Add(splitStatus);
			splitMain.Size = new Size(900, 551);
			splitMain.SplitterDistance = 600;
			splitMain.TabIndex = 2;
			// 
			// panelScreen
			// 
			panelScreen.AutoScroll = true;
			panelScreen.BackColor = Color.Black;
			panelScreen.Controls.Add(pictureScreen);
			panelScreen.Dock = DockStyle.Fill;
			panelScreen.Location = new Point(0, 0);
			panelScreen.Name = "panelScreen";
			panelScreen.Size = new Size(600, 551);
			panelScreen.TabIndex = 0;
			panelScreen.Resize += panelScreen_Resize;
			// 
			// pictureScreen
			// 
			pictureScreen.Location = new Point(0, 0);
			pictureScreen.Name = "pictureScreen";
			pictureScreen.Size = new Size(0, 0);
			pictureScreen.TabIndex = 0;
			pictureScreen.TabStop = false;
			// 
			// splitStatus
			// 
			splitStatus.Dock = DockStyle.Fill;
			splitStatus.Location = new Point(0, 0);
			splitStatus.Name = "splitStatus";
			splitStatus.Orientation = Orientation.Horizontal;
			splitStatus.Panel1.Controls.Add(listExplorers);
			splitStatus.Panel1.Controls.Add(labelStatus);
			splitStatus.Panel2.Controls.Add(listLog);
			splitStatus.Size = new Size(296, 551);
			splitStatus.SplitterDistance = 300;
			splitStatus.TabIndex = 0;
			// 
			// labelStatus
			// 
			labelStatus.Dock = DockStyle.Top;
			labelStatus.Location = new Point(0, 0);
			labelStatus.Name = "labelStatus";
			labelStatus.Padding = new Padding(3);
			labelStatus.Size = new Size(296, 80);
			labelStatus.TabIndex = 0;
			// 
			// listExplorers
			// 
			listExplorers.Columns.AddRange(new ColumnHeader[]
				{ columnName, columnSteps, columnLooks, columnBlocks, columnX, columnY });
			listExplorers.Dock = DockStyle.Fill;
			listExplorers.FullRowSelect = true;
			listExplorers.Location = new Point(0, 80);
			listExplorers.Name = "listExplorers";
			listExplorers.Size = new Size(296, 220);
			listExplorers.TabIndex = 1;
			listExplorers.View = View.Details;
			listExplorers.ColumnClick += listExplorers_ColumnClick;
			// 
			// columnName .. columnY: the header is the MazeExplorer property that the column sorts by
			// 
			columnName.Text = "Name";
			columnName.Width = 110;
			columnSteps.Text = "Steps";
			columnSteps.Width = 45;
			columnLooks.Text = "Looks";
			columnLooks.Width = 45;
			columnBlocks.Text = "Blocks";
			columnBlocks.Width = 45;
			columnX.Text = "X";
			columnX.Width = 25;
			columnY.Text = "Y";
			columnY.Width = 25;
			// 
			// listLog
			// 
			listLog.Dock = DockStyle.Fill;
			listLog.HorizontalScrollbar = true;
			listLog.IntegralHeight = false;
			listLog.Location = new Point(0, 0);
			listLog.Name = "listLog";
			listLog.Size = new Size(296, 247);
			listLog.TabIndex = 0;
			// 
			// timerStatus
			// 
			timerStatus.Enabled = true;
			timerStatus.Interval = 250;
			timerStatus.Tick += timerStatus_Tick;
			// 
			// openMazeDialog
			// 
			openMazeDialog.Filter = "Maze(*.maze)|*.maze|All files(*.*)|*.*";
			openMazeDialog.Title = "Open Maze";
			// 
			// saveMazeDialog
			// 
			saveMazeDialog.DefaultExt = "maze";
			saveMazeDialog.Filter = "Maze(*.maze)|*.maze";
			saveMazeDialog.Title = "Save Maze";
			// 
			// MazeGameForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(900, 600);
			Controls.Add(splitMain);
			Controls.Add(toolStrip);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
			Name = "MazeGameForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Maze";
			menuStrip.ResumeLayout(false);
			menuStrip.PerformLayout();
			toolStrip.ResumeLayout(false);
			toolStrip.PerformLayout();
			splitMain.Panel1.ResumeLayout(false);
			splitMain.Panel2.ResumeLayout(false);
			splitMain.ResumeLayout(false);
			panelScreen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)pictureScreen).EndInit();
			splitStatus.Panel1.ResumeLayout(false);
			splitStatus.Panel2.ResumeLayout(false);
			splitStatus.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		internal MazeGameForm()
		{
			InitializeComponent();
			// The console needs pictureScreen, so it is made after InitializeComponent; Recorder
			// points it back to this form for log lines.
			console = new MazeGameConsole(pictureScreen);
			console.Recorder = this;
		}

		/// <summary>
		/// Called on the thinkers' threads, so the line is added on the window's own.
		/// </summary>
		void IEngineRecorder.WriteRecord(string name, string text)
		{
			// BeginInvoke queues the work on the window's thread and returns without waiting;
			// setting TopIndex scrolls the log to its newest line.
			BeginInvoke(new MethodInvoker(delegate
				{
					listLog.Items.Add(name + ": " + text);
					listLog.TopIndex = listLog.Items.Count - 1;
				}));
		}

		private void menu_DropDownOpening(object sender, EventArgs e)
		{
			menuNew.Enabled = console.CanCreateMaze;
			menuOpen.Enabled = console.CanLoadMaze;
			menuSave.Enabled = console.CanSaveMaze;
			menuSaveAs.Enabled = console.CanSaveMaze;
			menuGenerate.Enabled = console.CanGenerateMaze;
			menuExplorers.Enabled = console.CanConfigExplorer;
			menuRun.Enabled = console.CanRun;
			menuPause.Enabled = console.CanPause;
			menuStop.Enabled = console.CanStop;

			// The recent list is rebuilt each time a menu opens; each item's text is the full
			// path, which menuRecentMap_Click opens.
			menuRecent.DropDownItems.Clear();
			foreach (string map in console.RecentMaps)
			{
				menuRecent.DropDownItems.Add(map, null, menuRecentMap_Click);
			}
			menuRecent.Enabled = console.CanLoadMaze && console.RecentMaps.Count > 0;
		}

		private void MazeChanged()
		{
			console.AdjustScreenSize(panelScreen.ClientSize.Width, panelScreen.ClientSize.Height);
			pictureScreen.Refresh();
			Text = string.IsNullOrEmpty(console.MapFileName) ? "Maze" : "Maze - " + Path.GetFileName(console.MapFileName);
		}

		private void AddRecentMap(string fileName)
		{
			// Removing before inserting keeps each path once and moves it to the front: [b, a]
			// plus a becomes [a, b].
			console.RecentMaps.Remove(fileName);
			console.RecentMaps.Insert(0, fileName);
		}

		private void OpenMaze(string fileName)
		{
			// A failed load leaves the recent list and the screen as they were.
			if (!console.LoadMaze(fileName))
			{
				MessageBox.Show(this, "'" + fileName + "' is not a maze.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			AddRecentMap(fileName);
			MazeChanged();
		}

		private void menuNew_Click(object sender, EventArgs e)
		{
			using (NewMazeDialog dialog = new NewMazeDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK) return;

				if (dialog.HasEntranceExit)
					console.CreateMaze(dialog.MazeHeight, dialog.MazeWidth, dialog.MazeName, dialog.Entrance, dialog.Exit);
				else
					console.CreateMaze(dialog.MazeHeight, dialog.MazeWidth, dialog.MazeName);
			}
			MazeChanged();
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			if (openMazeDialog.ShowDialog(this) == DialogResult.OK)
				OpenMaze(openMazeDialog.FileName);
		}

		private void menuRecentMap_Click(object sender, EventArgs e)
		{
			OpenMaze(((ToolStripItem)sender).Text);
		}

		private void menuSave_Click(object sender, EventArgs e)
		{
			// When SaveMaze reports false, the save goes through the Save As dialog instead.
			if (!console.SaveMaze())
				menuSaveAs_Click(sender, e);
		}

		private void menuSaveAs_Click(object sender, EventArgs e)
		{
			if (saveMazeDialog.ShowDialog(this) != DialogResult.OK) return;

			console.SaveMaze(saveMazeDialog.FileName);
			AddRecentMap(saveMazeDialog.FileName);
			MazeChanged();
		}

		private void menuExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void menuGenerate_Click(object sender, EventArgs e)
		{
			using (GenerateMazeDialog dialog = new GenerateMazeDialog())
			{
				if (dialog.ShowDialog(this) != DialogResult.OK) return;

				console.GenerateMaze(dialog.Seed, dialog.Generator);
			}
			pictureScreen.Refresh();
		}

		private void menuExplorers_Click(object sender, EventArgs e)
		{
			using (ExplorersDialog dialog = new ExplorersDialog(console.Assemblies, console.Players))
			{
				dialog.ShowDialog(this);
			}
		}

		private void menuRun_Click(object sender, EventArgs e)
		{
			// If the explorers still need setting up, the dialog is offered first. The second
			// check drops the run request when setup is still needed after the dialog closes.
			if (console.NeedConfigExplorer)
				menuExplorers_Click(sender, e);
			if (console.NeedConfigExplorer) return;

			int delay;
			// If the text is not a whole number, delay stays 0, so text such as "fast" runs with
			// no delay.
			int.TryParse(comboDelay.Text, out delay);
			console.Run(delay);
		}

		private void menuPause_Click(object sender, EventArgs e)
		{
			console.Pause();
		}

		private void menuStop_Click(object sender, EventArgs e)
		{
			console.Stop();
			pictureScreen.Refresh();
		}

		private void menuBlockColors_Click(object sender, EventArgs e)
		{
			using (BlockColorDialog dialog = new BlockColorDialog(console.Skin))
			{
				// The screen is updated only after OK, and only while the console can save a maze.
				if (dialog.ShowDialog(this) != DialogResult.OK || !console.CanSaveMaze) return;
			}
			console.Update();
			pictureScreen.Refresh();
		}

		private void panelScreen_Resize(object sender, EventArgs e)
		{
			// Resize can fire during InitializeComponent, before the console exists.
			if (console != null)
				console.AdjustScreenSize(panelScreen.ClientSize.Width, panelScreen.ClientSize.Height);
		}

		private void timerStatus_Tick(object sender, EventArgs e)
		{
			MazeStatus status = console.Status;
			labelStatus.Text = status.ToString();

			MazeExplorer[] explorers = status.Explorers;
			// Sorts the snapshot's own array in place by the property named in sortProperty, such
			// as Steps after that header is clicked.
			Array.Sort(explorers, ListComparer<MazeExplorer>.FromProperty(sortProperty));

			listExplorers.BeginUpdate();
			// The rows are rebuilt from scratch on each tick, between BeginUpdate and EndUpdate,
			// so the list draws only once.
			listExplorers.Items.Clear();
			foreach (MazeExplorer explorer in explorers)
			{
				listExplorers.Items.Add(new ListViewItem(new string[]
					{
						explorer.Name, explorer.Steps.ToString(), explorer.Looks.ToString(),
						explorer.Blocks.ToString(), explorer.X.ToString(), explorer.Y.ToString()
					}));
			}
			listExplorers.EndUpdate();
		}

		private void listExplorers_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			sortProperty = listExplorers.Columns[e.Column].Text;
			// Refreshing at once shows the new order without waiting up to 250 ms for the next
			// tick.
			timerStatus_Tick(sender, e);
		}
	}
}
