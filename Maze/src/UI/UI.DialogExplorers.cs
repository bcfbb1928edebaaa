/*
 * Lets the user load AI assemblies, pick a type from them that implements IMazeAI, and add it as a
 * player under a unique name. The assemblies and players lists passed to the constructor are the
 * caller's own, so every add or remove changes them directly. The three list boxes only mirror
 * those lists. Choosing an AI fills in a suggested free name, and adding a player refreshes that
 * suggestion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GrapeCity.Competition.Maze.Generators;
using MAZESPACE;

namespace GrapeCity.Competition.Maze.UI
{
	/// <summary>
	/// Adds AI assemblies, lists their IMazeAI types by name, and adds and removes the players that
	/// take part in the next run. The lists given are changed in place.
	/// </summary>
	internal class ExplorersDialog : Form
	{
		private Label labelAssemblies;
		private ListBox listAssemblies;
		private Button buttonAddAssembly;
		private Label labelAI;
		private ListBox listAI;
		private Label labelName;
		private TextBox textName;
		private Button buttonAddPlayer;
		private Label labelPlayers;
		private ListBox listPlayers;
		private Button buttonRemovePlayer;
		private Button buttonClose;
		private OpenFileDialog openAssemblyDialog;
		private readonly List<string> assemblies;
		private readonly List<MazePlayer> players;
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
			labelAssemblies = new Label();
			listAssemblies = new ListBox();
			buttonAddAssembly = new Button();
			labelAI = new Label();
			listAI = new ListBox();
			labelName = new Label();
			textName = new TextBox();
			buttonAddPlayer = new Button();
			labelPlayers = new Label();
			listPlayers = new ListBox();
			buttonRemovePlayer = new Button();
			buttonClose = new Button();
			openAssemblyDialog = new OpenFileDialog();
			SuspendLayout();
			// 
			// labelAssemblies
			// 
			labelAssemblies.AutoSize = true;
			labelAssemblies.Location = new Point(12, 9);
			labelAssemblies.Name = "labelAssemblies";
			labelAssemblies.Size = new Size(76, 13);
			labelAssemblies.Text = "AI Assemblies:";
			// 
			// listAssemblies
			// 
			listAssemblies.HorizontalScrollbar = true;
			listAssemblies.Location = new Point(12, 25);
			listAssemblies.Name = "listAssemblies";
			listAssemblies.Size = new Size(380, 69);
			listAssemblies.TabIndex = 0;
			// 
			// buttonAddAssembly
			// 
			buttonAddAssembly.Location = new Point(398, 25);
			buttonAddAssembly.Name = "buttonAddAssembly";
			buttonAddAssembly.Size = new Size(75, 23);
			buttonAddAssembly.TabIndex = 1;
			buttonAddAssembly.Text = "Add...";
			buttonAddAssembly.UseVisualStyleBackColor = true;
			buttonAddAssembly.Click += buttonAddAssembly_Click;
			// 
			// labelAI
			// 
			labelAI.AutoSize = true;
			labelAI.Location = new Point(12, 104);
			labelAI.Name = "labelAI";
			labelAI.Size = new Size(22, 13);
			labelAI.Text = "AI:";
			// 
			// listAI
			// 
			listAI.Location = new Point(12, 120);
			listAI.Name = "listAI";
			listAI.Size = new Size(180, 147);
			listAI.Sorted = true;
			listAI.TabIndex = 2;
			listAI.SelectedIndexChanged += listAI_SelectedIndexChanged;
			// 
			// labelName
			// 
			labelName.AutoSize = true;
			labelName.Location = new Point(12, 280);
			labelName.Name = "labelName";
			labelName.Size = new Size(38, 13);
			labelName.Text = "Name:";
			// 
			// textName
			// 
			textName.Location = new Point(56, 277);
			textName.Name = "textName";
			textName.Size = new Size(136, 20);
			textName.TabIndex = 3;
			// 
			// buttonAddPlayer
			// 
			buttonAddPlayer.Location = new Point(198, 275);
			buttonAddPlayer.Name = "buttonAddPlayer";
			buttonAddPlayer.Size = new Size(75, 23);
			buttonAddPlayer.TabIndex = 4;
			buttonAddPlayer.Text = "Add >>";
			buttonAddPlayer.UseVisualStyleBackColor = true;
			buttonAddPlayer.Click += buttonAddPlayer_Click;
			// 
			// labelPlayers
			// 
			labelPlayers.AutoSize = true;
			labelPlayers.Location = new Point(279, 104);
			labelPlayers.Name = "labelPlayers";
			labelPlayers.Size = new Size(44, 13);
			labelPlayers.Text = "Players:";
			// 
			// listPlayers
			// 
			listPlayers.Location = new Point(279, 120);
			listPlayers.Name = "listPlayers";
			listPlayers.Size = new Size(194, 147);
			listPlayers.TabIndex = 5;
			// 
			// buttonRemovePlayer
			// 
			buttonRemovePlayer.Location = new Point(398, 275);
			buttonRemovePlayer.Name = "buttonRemovePlayer";
			buttonRemovePlayer.Size = new Size(75, 23);
			buttonRemovePlayer.TabIndex = 6;
			buttonRemovePlayer.Text = "Remove";
			buttonRemovePlayer.UseVisualStyleBackColor = true;
			buttonRemovePlayer.Click += buttonRemovePlayer_Click;
			// 
			// buttonClose
			// 
			buttonClose.DialogResult = DialogResult.OK;
			buttonClose.Location = new Point(398, 315);
			buttonClose.Name = "buttonClose";
			buttonClose.Size = new Size(75, 23);
			buttonClose.TabIndex = 7;
			buttonClose.Text = "Close";
			buttonClose.UseVisualStyleBackColor = true;
			// 
			// openAssemblyDialog
			// 
			openAssemblyDialog.Filter = "AI Assembly(*.dll)|*.dll";
			openAssemblyDialog.Title = "Add AI Assembly";
			// 
			// ExplorersDialog
			// 
			AcceptButton = buttonClose;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = buttonClose;
			ClientSize = new Size(485, 350);
			Controls.Add(labelAssemblies);
			Controls.Add(listAssemblies);
			Controls.Add(buttonAddAssembly);
			Controls.Add(labelAI);
			Controls.Add(listAI);
			Controls.Add(labelName);
			Controls.Add(textName);
			Controls.Add(buttonAddPlayer);
			Controls.Add(labelPlayers);
			Controls.Add(listPlayers);
			Controls.Add(buttonRemovePlayer);
			Controls.Add(buttonClose);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "ExplorersDialog";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Explorers";
			ResumeLayout(false);
			PerformLayout();
		}

		internal ExplorersDialog(List<string> assemblies, List<MazePlayer> players)
		{
			InitializeComponent();
			this.assemblies = assemblies;
			this.players = players;

			// A saved path is shown only if it loads; a path that fails stays in the given list
			// but appears nowhere in the dialog.
			foreach (string assembly in assemblies)
			{
				AddAssembly(assembly);
			}
			listPlayers.Items.AddRange(players.ToArray());
		}

		/// <summary>
		/// Lists the assembly and its IMazeAI types; an assembly that can't be loaded is left out.
		/// </summary>
		private bool AddAssembly(string path)
		{
			try
			{
				foreach (Type type in Assembly.LoadFrom(path).GetTypes())
				{
					// GetInterface finds the interface by name, and comparing the result with
					// typeof(IMazeAI) keeps only types built against this same IMazeAI type.
					if (type.GetInterface("IMazeAI") == typeof(IMazeAI))
						listAI.Items.Add(new NamedType(type));
				}
			} catch
			{
				// On a failure the path is not added to listAssemblies, and false lets the caller
				// report it.
				return false;
			}
			listAssemblies.Items.Add(path);
			return true;
		}

		private void buttonAddAssembly_Click(object sender, EventArgs e)
		{
			if (openAssemblyDialog.ShowDialog(this) != DialogResult.OK) return;
			string path = openAssemblyDialog.FileName;
			// Paths are compared as exact strings, so a path that is already known is ignored
			// without a message.
			if (assemblies.Contains(path)) return;

			if (AddAssembly(path))
				assemblies.Add(path);
			else
				MessageBox.Show(this, "Can not load the AI assembly " + path + ".", Text);
		}

		/// <summary>
		/// Offers the AI's name with the first number that no player has.
		/// </summary>
		private void listAI_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (listAI.SelectedItem == null) return;
			int order = 1;
			// If the selected AI shows as Walker and players Walker(1) and Walker(2) exist, order
			// stops at 3 and Walker(3) is offered.
			while (players.Exists(p => p.Name == string.Format("{0}({1})", listAI.SelectedItem, order)))
				++order;
			textName.Text = string.Format("{0}({1})", listAI.SelectedItem, order);
		}

		private void buttonAddPlayer_Click(object sender, EventArgs e)
		{
			NamedType ai = listAI.SelectedItem as NamedType;
			string name = textName.Text.Trim();
			if (ai == null || name.Length == 0) return;

			// Player names must be unique, checked by exact, case-sensitive comparison with the
			// trimmed text.
			if (players.Exists(p => p.Name == name))
			{
				MessageBox.Show(this, "The name '" + name + "' is already taken.", Text);
				return;
			}
			MazePlayer player = new MazePlayer(name, ai.Type);
			players.Add(player);
			listPlayers.Items.Add(player);
			// Running the suggestion again moves the name box on to the next free number for the
			// same AI.
			listAI_SelectedIndexChanged(sender, e);
		}

		private void buttonRemovePlayer_Click(object sender, EventArgs e)
		{
			MazePlayer player = listPlayers.SelectedItem as MazePlayer;
			if (player == null) return;
			players.Remove(player);
			listPlayers.Items.Remove(player);
		}
	}
}
