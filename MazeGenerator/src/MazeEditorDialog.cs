/*
 * Provides a window for hand-editing a maze map: a tool button or F-key picks an element kind, and
 * left-click or left-drag over the picture box writes copies of that element into the shared map.
 * A chosen generator type and integer seed can instead refill the whole map in place. Changes go
 * through ForceUpdate, which sets m_dirty so the next Paint rebuilds the cached bitmap
 * (skin-painted cells, then transport and trigger link arrows) before drawing it. The block-size
 * slider and window resizes recompute the cell size in pixels and the size of the picture box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Visiters;
using GrapeCity.Competition.Maze.Engine.Maps;

namespace GrapeCity.Competition.Maze.Generators
{
	public class MazeEditorDialog : Form
	{
		/// <summary>
		/// Slot 0 gets the hovered cell's Position as text; slot 1 is always filled with an empty
		/// string.
		/// </summary>
		private const string m_stateFormat = "Current: {0} \tID: {1}";

		private ToolStrip toolStrip1;
		private PictureBox editorScreen;
		private ToolStripButton returnToolStripButton;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton triggerEditorToolStripButton;
		private ToolStripButton transportEditorToolStripButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton wallToolStripButton;
		private ToolStripButton doorToolStripButton;
		private ToolStripButton triggerToolStripButton;
		private ToolStripButton transportToolStripButton;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripLabel toolStripLabel1;
		private ToolStripComboBox generatorToolStripComboBox;
		private ToolStripButton randomToolStripButton;
		private ToolStripLabel toolStripLabel2;
		private ToolStripTextBox seedToolStripTextBox;
		private ToolStripButton seedToolStripButton;
		private StatusStrip statusStrip1;
		private ToolStripButton doorEditorToolStripButton;
		private ToolStripStatusLabel toolStripStatusLabel;
		private Panel panel1;
		private ToolStripSeparator toolStripSeparator4;
		private TrackBar blockSizeTrackBar;
		private ToolStripButton pathToolStripButton;

		private IMazeMapEditor Map
		{
			get { return m_map; }
		}

		private IMazeSkin Skin
		{
			get { return m_skin; }
		}

		/// <summary>
		/// The map is edited in place, so changes here reach whoever passed it in.
		/// </summary>
		private readonly IMazeMapEditor m_map;
		private readonly IMazeSkin m_skin;

		/// <summary>
		/// Pixels per map cell, always at least 1 once MazeEditorDialog_Resize has run; it stays 0
		/// until then.
		/// </summary>
		private int m_blockSize;
		/// <summary>
		/// True when m_screenCache no longer matches the map or block size and must be rebuilt on
		/// the next paint.
		/// </summary>
		private bool m_dirty;
		/// <summary>
		/// Set for the length of a Paint call so that slider changes during it do not trigger a
		/// resize.
		/// </summary>
		private bool m_painting;
		private Image m_screenCache;

		private IContainer components = null;

		/// <summary>
		/// Cell under the mouse in map coordinates, taken from the last MouseMove.
		/// </summary>
		Position m_mousePosition = Position.Zero;
		MazeElement m_mouseElement = null;
		bool m_mouseLeftDown = false;

		#region "初期化"

		public MazeEditorDialog(int seed, IMazeMapEditor map, IMazeSkin skin)
		{
			m_map = map;
			m_skin = skin;
			// Starts dirty so that the first paint builds the cache.
			m_dirty = true;
			m_painting = false;

			InitializeComponent();

			seedToolStripTextBox.Text = seed.ToString();

			// Each tool button carries a prototype element for the map in its Tag.
			pathToolStripButton.Tag = new Path(map);
			wallToolStripButton.Tag = new Wall(map);
			triggerEditorToolStripButton.Tag = new Trigger(map);
			doorToolStripButton.Tag = new Door(map);
			transportToolStripButton.Tag = new Transport(map);
		}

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MazeEditorDialog));
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.returnToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.doorEditorToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.triggerEditorToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.transportEditorToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.pathToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.wallToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.doorToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.triggerToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.transportToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.generatorToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.randomToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
			this.seedToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
			this.seedToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.editorScreen = new System.Windows.Forms.PictureBox();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.blockSizeTrackBar = new System.Windows.Forms.TrackBar();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editorScreen)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.blockSizeTrackBar)).BeginInit();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.returnToolStripButton,
			this.toolStripSeparator1,
			this.doorEditorToolStripButton,
			this.triggerEditorToolStripButton,
			this.transportEditorToolStripButton,
			this.toolStripSeparator2,
			this.pathToolStripButton,
			this.wallToolStripButton,
			this.doorToolStripButton,
			this.triggerToolStripButton,
			this.transportToolStripButton,
			this.toolStripSeparator3,
			this.toolStripLabel1,
			this.generatorToolStripComboBox,
			this.randomToolStripButton,
			this.toolStripLabel2,
			this.seedToolStripTextBox,
			this.seedToolStripButton,
			this.toolStripSeparator4});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(613, 39);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// returnToolStripButton
			// 
			this.returnToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.returnToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("returnToolStripButton.Image")));
			this.returnToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.returnToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.returnToolStripButton.Name = "returnToolStripButton";
			this.returnToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.returnToolStripButton.Text = "Return";
			this.returnToolStripButton.Click += new System.EventHandler(this.returnToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
			// 
			// doorEditorToolStripButton
			// 
			this.doorEditorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.doorEditorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("doorEditorToolStripButton.Image")));
			this.doorEditorToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.doorEditorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.doorEditorToolStripButton.Name = "doorEditorToolStripButton";
			this.doorEditorToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.doorEditorToolStripButton.Text = "Door Editor";
			this.doorEditorToolStripButton.Visible = false;
			// 
			// triggerEditorToolStripButton
			// 
			this.triggerEditorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.triggerEditorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("triggerEditorToolStripButton.Image")));
			this.triggerEditorToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.triggerEditorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.triggerEditorToolStripButton.Name = "triggerEditorToolStripButton";
			this.triggerEditorToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.triggerEditorToolStripButton.Text = "Trigger Editor";
			this.triggerEditorToolStripButton.Visible = false;
			// 
			// transportEditorToolStripButton
			// 
			this.transportEditorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.transportEditorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("transportEditorToolStripButton.Image")));
			this.transportEditorToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.transportEditorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.transportEditorToolStripButton.Name = "transportEditorToolStripButton";
			this.transportEditorToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.transportEditorToolStripButton.Text = "Transport Editor";
			this.transportEditorToolStripButton.Visible = false;
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
			this.toolStripSeparator2.Visible = false;
			// 
			// pathToolStripButton
			// 
			this.pathToolStripButton.CheckOnClick = true;
			this.pathToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.pathToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("pathToolStripButton.Image")));
			this.pathToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.pathToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.pathToolStripButton.Name = "pathToolStripButton";
			this.pathToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.pathToolStripButton.Text = "Path";
			this.pathToolStripButton.Click += new System.EventHandler(this.elementToolStripButton_Click);
			// 
			// wallToolStripButton
			// 
			this.wallToolStripButton.Checked = true;
			this.wallToolStripButton.CheckOnClick = true;
			this.wallToolStripButton.CheckState = System.Windows.Forms.CheckState.Checked;
			this.wallToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.wallToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("wallToolStripButton.Image")));
			this.wallToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.wallToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.wallToolStripButton.Name = "wallToolStripButton";
			this.wallToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.wallToolStripButton.Text = "Wall";
			this.wallToolStripButton.Click += new System.EventHandler(this.elementToolStripButton_Click);
			// 
			// doorToolStripButton
			// 
			this.doorToolStripButton.CheckOnClick = true;
			this.doorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.doorToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("doorToolStripButton.Image")));
			this.doorToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.doorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.doorToolStripButton.Name = "doorToolStripButton";
			this.doorToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.doorToolStripButton.Text = "Door";
			this.doorToolStripButton.Click += new System.EventHandler(this.elementToolStripButton_Click);
			// 
			// triggerToolStripButton
			// 
			this.triggerToolStripButton.CheckOnClick = true;
			this.triggerToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.triggerToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("triggerToolStripButton.Image")));
			this.triggerToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.triggerToolStripButton.Name = "triggerToolStripButton";
			this.triggerToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.triggerToolStripButton.Text = "Trigger";
			this.triggerToolStripButton.Click += new System.EventHandler(this.elementToolStripButton_Click);
			// 
			// transportToolStripButton
			// 
			this.transportToolStripButton.CheckOnClick = true;
			this.transportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.transportToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("transportToolStripButton.Image")));
			this.transportToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.transportToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.transportToolStripButton.Name = "transportToolStripButton";
			this.transportToolStripButton.Size = new System.Drawing.Size(36, 36);
			this.transportToolStripButton.Text = "Transport";
			this.transportToolStripButton.Click += new System.EventHandler(this.elementToolStripButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(36, 36);
			this.toolStripLabel1.Text = "Style:";
			// 
			// generatorToolStripComboBox
			// 
			this.generatorToolStripComboBox.DropDownHeight = 250;
			this.generatorToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.generatorToolStripComboBox.IntegralHeight = false;
			this.generatorToolStripComboBox.MaxDropDownItems = 20;
			this.generatorToolStripComboBox.Name = "generatorToolStripComboBox";
			this.generatorToolStripComboBox.Size = new System.Drawing.Size(140, 39);
			this.generatorToolStripComboBox.Sorted = true;
			// 
			// randomToolStripButton
			// 
			this.randomToolStripButton.AutoSize = false;
			this.randomToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.randomToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("randomToolStripButton.Image")));
			this.randomToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.randomToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.randomToolStripButton.Name = "randomToolStripButton";
			this.randomToolStripButton.Size = new System.Drawing.Size(23, 36);
			this.randomToolStripButton.Text = "Random Map";
			this.randomToolStripButton.Click += new System.EventHandler(this.randomToolStripButton_Click);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(36, 36);
			this.toolStripLabel2.Text = "Seed:";
			// 
			// seedToolStripTextBox
			// 
			this.seedToolStripTextBox.Name = "seedToolStripTextBox";
			this.seedToolStripTextBox.Size = new System.Drawing.Size(75, 22);
			// 
			// seedToolStripButton
			// 
			this.seedToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.seedToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("seedToolStripButton.Image")));
			this.seedToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.seedToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.seedToolStripButton.Name = "seedToolStripButton";
			this.seedToolStripButton.Size = new System.Drawing.Size(23, 20);
			this.seedToolStripButton.Text = "Generate Map";
			this.seedToolStripButton.Click += new System.EventHandler(this.seedToolStripButton_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
			// 
			// editorScreen
			// 
			this.editorScreen.BackColor = System.Drawing.Color.Black;
			this.editorScreen.Location = new System.Drawing.Point(0, 0);
			this.editorScreen.Name = "editorScreen";
			this.editorScreen.Size = new System.Drawing.Size(507, 433);
			this.editorScreen.TabIndex = 0;
			this.editorScreen.TabStop = false;
			this.editorScreen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.editorScreen_MouseMove);
			this.editorScreen.MouseClick += new System.Windows.Forms.MouseEventHandler(this.editorScreen_MouseClick);
			this.editorScreen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.editorScreen_MouseDown);
			this.editorScreen.Paint += new System.Windows.Forms.PaintEventHandler(this.editorScreen_Paint);
			this.editorScreen.MouseUp += new System.Windows.Forms.MouseEventHandler(this.editorScreen_MouseUp);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel});
			this.statusStrip1.Location = new System.Drawing.Point(0, 543);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(613, 22);
			this.statusStrip1.TabIndex = 2;
			// 
			// toolStripStatusLabel
			// 
			this.toolStripStatusLabel.Name = "toolStripStatusLabel";
			this.toolStripStatusLabel.Size = new System.Drawing.Size(39, 17);
			this.toolStripStatusLabel.Text = "Done.";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.editorScreen);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 39);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(613, 504);
			this.panel1.TabIndex = 3;
			// 
			// blockSizeTrackBar
			// 
			this.blockSizeTrackBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.blockSizeTrackBar.LargeChange = 10;
			this.blockSizeTrackBar.Location = new System.Drawing.Point(485, 545);
			this.blockSizeTrackBar.Maximum = 65;
			this.blockSizeTrackBar.Minimum = 1;
			this.blockSizeTrackBar.Name = "blockSizeTrackBar";
			this.blockSizeTrackBar.Size = new System.Drawing.Size(98, 42);
			this.blockSizeTrackBar.SmallChange = 5;
			this.blockSizeTrackBar.TabIndex = 4;
			this.blockSizeTrackBar.TickFrequency = 5;
			this.blockSizeTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
			this.blockSizeTrackBar.Value = 65;
			this.blockSizeTrackBar.ValueChanged += new System.EventHandler(this.blockSizeTrackBar_ValueChanged);
			// 
			// MazeEditorDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(613, 565);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.blockSizeTrackBar);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.toolStrip1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MazeEditorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manual Maze Editor";
			this.Load += new System.EventHandler(this.MazeEditorDialog_Load);
			this.Resize += new System.EventHandler(this.MazeEditorDialog_Resize);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MazeEditorDialog_KeyDown);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.editorScreen)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.blockSizeTrackBar)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Fills the generator combo box with every type in the engine assembly that reports
		/// IMazeMapGenerator among its interfaces. The combo box is sorted, so index 0 is the first
		/// entry in sorted order. An empty list leaves nothing selected and the seed button does
		/// nothing.
		/// </summary>
		private void InitializeGeneratorList()
		{
			Assembly self = typeof(IMazeMapGenerator).Assembly;

			List<NamedType> list = new List<NamedType>();

			foreach (Type type in self.GetTypes())
			{
				if (type.GetInterface("IMazeMapGenerator") == typeof(IMazeMapGenerator))
				{
					list.Add(new NamedType(type));
				}
			}

			generatorToolStripComboBox.Items.AddRange(list.ToArray());
			if (generatorToolStripComboBox.Items.Count > 0)
				generatorToolStripComboBox.SelectedIndex = 0;
		}

        /// <summary>
        /// Refresh repaints right away, so the map change is visible before this returns.
        /// </summary>
        private void ForceUpdate()
        {
            m_dirty = true;
            editorScreen.Refresh();
        }
		#endregion

		#region "ダイアログイベント"
		private void MazeEditorDialog_Load(object sender, EventArgs e)
		{
			InitializeGeneratorList();
            // Runs the resize logic once so that m_blockSize and the screen size exist before the
            // first paint.
            MazeEditorDialog_Resize(sender, e);
		}
		#endregion

		#region "マップ作成処理"
		private void randomToolStripButton_Click(object sender, EventArgs e)
		{
			// Random.Next gives a non-negative int. It is written to the text box so the map can
			// be rebuilt from the same seed.
			seedToolStripTextBox.Text = new Random().Next().ToString();

			seedToolStripButton_Click(sender, e);
		}

		private void seedToolStripButton_Click(object sender, EventArgs e)
		{
			NamedType namedtype = generatorToolStripComboBox.SelectedItem as NamedType;
			if (namedtype != null)
			{
				int seed;
				string text = seedToolStripTextBox.Text;
				// Text that does not parse as an int is silently ignored.
				if (int.TryParse(text, out seed))
				{
					try
					{
						// Needs a public parameterless constructor. Failures here or inside
						// Generate land in the catch and are shown as a message.
						IMazeMapGenerator generator = Activator.CreateInstance(namedtype.Type) as IMazeMapGenerator;
						if (generator != null)
						{
                            // The skin is handed over before Generate is called.
                            generator.SetupSkinSupport(Skin);

							generator.Generate(seed, Map);

                            ForceUpdate();
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(this, "Can not load maze generator. because " + ex.Message);
					}
				}
			}
		}

		private void returnToolStripButton_Click(object sender, EventArgs e)
		{
			Close();
		}
		#endregion

		#region "編集"
		private void editorScreen_Paint(object sender, PaintEventArgs e)
		{
			try
			{
				m_painting = true;

				// The cache is rebuilt only when dirty, so plain repaints, such as scrolling the
				// panel, just blit the old bitmap.
				if (m_dirty)
				{
					if (m_screenCache != null) m_screenCache.Dispose();
					m_screenCache = new Bitmap(editorScreen.Width, editorScreen.Height);
					Graphics g = Graphics.FromImage(m_screenCache);

					int width = Map.Width;
					int height = Map.Height;

					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							MazeElement element = Map.GetElement(x, y);
							if(Skin!=null) Skin.PaintElement(g, x, y, m_blockSize, element);
						}
					}

					// A second pass draws the links after every cell is painted, so a later cell
					// cannot cover an arrow.
					for (int y = 0; y < height; y++)
					{
						for (int x = 0; x < width; x++)
						{
							MazeElement element = Map.GetElement(x, y);
							if (element is Transport)
							{
								Transport transport = (Transport)element;
								LineTo(g, Color.DarkBlue, x, y, transport.TransportTo);
							}
							if (element is Trigger)
							{
								Trigger trigger = (Trigger)element;
								foreach(Position pos in trigger.Doors)
								{
									LineTo(g, Color.DarkGreen, x, y, pos);
								}
							}
						}
					}

					g.Dispose();
					m_dirty = false;
				}

				if (m_screenCache != null)
				{
					e.Graphics.DrawImage(m_screenCache, 0, 0);
				}
			}
			finally
			{
				m_painting = false;
			}
		}

		private void LineTo(Graphics g, Color color, int x, int y, IPosition to)
		{
			if (m_blockSize > 1)
			{
				// Offsets both ends by half a block, so the arrow runs between block centres.
				// Example: with a block size of 20, halfBlock = 10.
				int halfBlock = (int)(2 * 0.25 * m_blockSize);
				Pen pen = new Pen(color, 2);
				// With pen width 2 the arrow head is 6 wide and 8 long, and filled.
				pen.CustomEndCap = new System.Drawing.Drawing2D.AdjustableArrowCap(pen.Width * 3, pen.Width * 4, true);
				g.DrawLine(pen, x * m_blockSize + halfBlock, y * m_blockSize + halfBlock, to.X * m_blockSize + halfBlock, to.Y * m_blockSize + halfBlock);
				pen.Dispose();
			}
			else
			{
				// At one pixel per cell, lines run between cell corners with no centre offset and
				// no arrow head.
				using (Pen pen = new Pen(color, 2))
					g.DrawLine(pen, x * m_blockSize, y * m_blockSize, to.X * m_blockSize, to.Y * m_blockSize);
			}
		}

        private void MazeEditorDialog_Resize(object sender, EventArgs e)
        {
			try
			{
                int vertical;
                int horizontal;

                // The slider's maximum means fit to window. Example: panel 613x504 and map 30x25
                // give 613/30=20 and 504/25=20, so the block size is 20.
                if (blockSizeTrackBar.Value == blockSizeTrackBar.Maximum)
                {
                    horizontal = panel1.Width / Map.Width;
                    vertical = panel1.Height / Map.Height;
                }
                else
                {
                    vertical = horizontal = blockSizeTrackBar.Value;
                }

                // Taking the smaller side keeps cells square. The floor of 1 keeps later divisions
                // by m_blockSize off zero.
                int blockSize = Math.Max(Math.Min(horizontal, vertical), 1);
				if (m_blockSize != blockSize)
				{
					m_dirty = true;
					m_blockSize = blockSize;
				}

				// The picture box is sized to the whole map so the panel's AutoScroll can scroll
				// around it.
				editorScreen.Width = Map.Width * m_blockSize;
				editorScreen.Height = Map.Height * m_blockSize;

                editorScreen.Refresh();
			}
			catch
			{
			}
        }

		private void elementToolStripButton_Click(object sender, EventArgs e)
		{
			UncheckAllToolStripButton();

			ToolStripButton button = sender as ToolStripButton;
			if (button!=null)
			{
				button.Checked = true;

				m_mouseElement = button.Tag as MazeElement;
			}
		}

		private void UncheckAllToolStripButton()
		{
			pathToolStripButton.Checked = false;
			wallToolStripButton.Checked = false;
			doorToolStripButton.Checked = false;
			triggerToolStripButton.Checked = false;
			transportToolStripButton.Checked = false;
		}

		/// <summary>
		/// Reads the check states in this fixed order, wall first. With no tool checked it returns
		/// a path element.
		/// </summary>
		private MazeElement GetMouseElement()
		{
			if (wallToolStripButton.Checked)
				return new Wall(Map);
			else if (triggerToolStripButton.Checked)
				return new Trigger(Map);
			else if (doorToolStripButton.Checked)
				return new Door(Map);
			else if (transportToolStripButton.Checked)
				return new Transport(Map);
			else
				return new Path(Map);
		}

		private void UpdateStateBarInfo()
		{
			toolStripStatusLabel.Text = string.Format(m_stateFormat, m_mousePosition, string.Empty);
		}

		private void editorScreen_MouseMove(object sender, MouseEventArgs e)
		{
			// Integer division maps pixels to cells. With block size 20, X=45 falls in column 2.
			int x = e.X / m_blockSize;
			int y = e.Y / m_blockSize;

			m_mousePosition = new Position(x, y);

			// Called on every move, so holding the left button paints a stroke of cells.
			SetElement();

			UpdateStateBarInfo();
		}

		private void editorScreen_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) m_mouseLeftDown = true;
			SetElement();
		}

		private void editorScreen_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) m_mouseLeftDown = false;
		}

		private void SetElement()
		{
			// The entrance and exit cells can never be overwritten from here.
			if (Position.Equality(m_mousePosition, Map.Entrance)) return;
			if (Position.Equality(m_mousePosition, Map.Exit)) return;

			m_mouseElement = GetMouseElement();
			if (m_mouseLeftDown)
			{
				if (Map.IsValidPosition(m_mousePosition))
				{
					// Each cell gets its own clone bound to the map, so cells do not share one
					// element instance.
					Map.SetElement(m_mousePosition, m_mouseElement.Clone(Map));
					ForceUpdate();
				}
			}
		}

        /// <summary>
        /// Right-click opens the property editor for a door, trigger or transport in the last
        /// hovered cell. The map is then redrawn, since links may have changed.
        /// </summary>
        private void editorScreen_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                MazeElement element = Map.GetElement(m_mousePosition);

                ElementEditorDialog dialog;
                if (element is Door)
                {
                    dialog = new ElementEditorDialog(element as Door);
                    dialog.ShowDialog(this);
                    dialog.Dispose();
                    ForceUpdate();
                }
                else if (element is Trigger)
                {
                    dialog = new ElementEditorDialog(element as Trigger, Map);
                    dialog.ShowDialog(this);
                    dialog.Dispose();
                    ForceUpdate();
                }
                else if (element is Transport)
                {
                    dialog = new ElementEditorDialog(element as Transport, Map);
                    dialog.ShowDialog(this);
                    dialog.Dispose();
                    ForceUpdate();
                }
            }
        }

		/// <summary>
		/// Skips resizing while a paint is in progress.
		/// </summary>
		private void blockSizeTrackBar_ValueChanged(object sender, EventArgs e)
		{
			if (!m_painting)
			{
				MazeEditorDialog_Resize(sender, e);
			}
		}

		/// <summary>
		/// KeyPreview lets the form see these keys first. Only the check states change, and
		/// GetMouseElement reads them on the next SetElement.
		/// </summary>
		private void MazeEditorDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				UncheckAllToolStripButton();
				pathToolStripButton.Checked = true;
			}
			else if (e.KeyCode == Keys.F1)
			{
				UncheckAllToolStripButton();
				wallToolStripButton.Checked = true;
			}
			else if (e.KeyCode == Keys.F2)
			{
				UncheckAllToolStripButton();
				doorToolStripButton.Checked = true;
			}
			else if (e.KeyCode == Keys.F3)
			{
				UncheckAllToolStripButton();
				triggerToolStripButton.Checked = true;
			}
			else if (e.KeyCode == Keys.F4)
			{
				UncheckAllToolStripButton();
				transportToolStripButton.Checked = true;
			}
		}
		#endregion
	}
}
