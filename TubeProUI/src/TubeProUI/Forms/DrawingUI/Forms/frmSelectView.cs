/*
 * A modal picker that lists one kind of project item as large thumbnails: 3D snapshots, sections,
 * result tables, charts or drawings, chosen by the Mode passed to the constructor. On Load,
 * loadList fills the image list and the list view from Globals.Project, keying each thumbnail by a
 * name string that the matching list item uses as its ImageKey. The caller reads the outcome from
 * DialogResult plus the AddNew and EditSelected flags, then reads the chosen object through the
 * typed property that matches the mode. Delete removes a chart or result table from the project
 * and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RENREDOR.TubePro;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrintingLinks;
using RENREDOR.TubePro.Classes;
using TubeProUI.Properties;

namespace TubeProUI.Forms.DrawingUI.Forms
{
	public class frmSelectView : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Set once in the constructor; selects which project collection, captions and buttons
		/// loadList uses.
		/// </summary>
		Mode mode;
		/// <summary>
		/// Outcome flags for the caller: OK or double-click leaves both false, Add New sets only
		/// AddNew, and Edit sets only EditSelected. Cancel does not touch them.
		/// </summary>
		public bool AddNew, EditSelected;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lCaption;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private DevExpress.XtraEditors.SimpleButton btnAddNew;
		private System.Windows.Forms.ListView lvItems;
		private System.Windows.Forms.ImageList imlViews;
		private DevExpress.XtraEditors.SimpleButton btnEdit;
		private DevExpress.XtraEditors.SimpleButton btnDelete;

		public enum Mode
		{
			Section,
			Snapshot3D,
			ResultTable,
			Chart,
			Drawing
		}
		public frmSelectView(Mode m)
		{
			//
			// Required for Windows Form Designer support
			//
			try
			{
				
			
			InitializeComponent();
			mode = m;
			// Delete is shown only in the two modes whose item types btnDelete_Click knows how to
			// remove.
			btnDelete.Visible = (mode == Mode.Chart || mode == Mode.ResultTable);

		}
			catch { };
		}
		/// <summary>
		/// Casts the first selected item's Tag, so it is meaningful only in Snapshot3D mode; in
		/// other modes the Tag holds another type and the cast throws. Returns null when nothing is
		/// selected.
		/// </summary>
		public GUI.Views.ModelView3D.Snapshot Snapshot
		{
			get
			{
				if (lvItems.SelectedItems.Count > 0)
					return (GUI.Views.ModelView3D.Snapshot)lvItems.SelectedItems[0].Tag;
				return null;
			}
		}
		/// <summary>
		/// Same pattern as Snapshot: null with no selection, and only valid in Section mode.
		/// </summary>
		public RENREDOR.TubePro.Classes.Section Section
		{
			get
			{
				if (lvItems.SelectedItems.Count > 0)
					return (RENREDOR.TubePro.Classes.Section)lvItems.SelectedItems[0].Tag;
				return null;
			}
		}
		/// <summary>
		/// Valid in ResultTable mode; btnDelete_Click also uses it to find the table to remove.
		/// </summary>
		public GUI.ResultTable ResultTable
		{
			get
			{
				if (lvItems.SelectedItems.Count > 0)
					return (GUI.ResultTable)lvItems.SelectedItems[0].Tag;
				return null;
			}
		}
		/// <summary>
		/// Valid in Chart mode; btnDelete_Click also uses it to find the chart to remove.
		/// </summary>
		public GUI.Chart Chart
		{
			get
			{
				if (lvItems.SelectedItems.Count > 0)
					return (GUI.Chart)lvItems.SelectedItems[0].Tag;
				return null;
			}
		}
		/// <summary>
		/// Valid in Drawing mode, where each Tag holds a GUI.DWG.
		/// </summary>
		public GUI.DWG Drawing
		{
			get
			{
				if (lvItems.SelectedItems.Count > 0)
					return (GUI.DWG)lvItems.SelectedItems[0].Tag;
				return null;
			}
		}
		private void frmSelectView_Load(object sender, System.EventArgs e)
		{
			loadList();

		}
		/// <summary>
		/// Clears both lists first, so a reload after a delete does not duplicate items or image
		/// keys. Each branch works in two passes: it adds thumbnails under a key, then adds list
		/// items whose ImageKey names that key. An item whose thumbnail came back null is shown
		/// without an image.
		/// </summary>
		void loadList()
		{
				imlViews.Images.Clear();
				lvItems.Items.Clear();
				
				
				if (mode == Mode.Snapshot3D)
				{
					
				this.Text = "Select Snapshot";
				btnAddNew.Visible = true;
				lCaption.Text = "Available Snapshots:";
				imlViews.Images.Clear();

				foreach (GUI.Views.ModelView3D v in Globals.Project.ModelView3Ds)
				{
					// Page images are generated for each view before any of its snapshots is asked
					// for a thumbnail.
					v.GeneratePageImages(false);
					foreach (GUI.Views.ModelView3D.Snapshot ss in v.Snapshots)
					{
						Image img = ss.Thumbnail(imlViews.ImageSize.Width, false);
						if (img != null)
							imlViews.Images.Add(v.Name + ss.Name, img);
					}
				}
				// This repeats the designer setting.
				lvItems.LargeImageList = imlViews;
				foreach (GUI.Views.ModelView3D v in Globals.Project.ModelView3Ds)
				{
					foreach (GUI.Views.ModelView3D.Snapshot ss in v.Snapshots)
					{
						ListViewItem lvi = new ListViewItem();
						lvi.Tag = ss;
						lvi.Text = "View:" + v.Name + ", Snapshot: " + ss.Name;
						lvi.ImageKey = v.Name + ss.Name;
						lvItems.Items.Add(lvi);
					}

				}
				}
				else
				if (mode == Mode.Section)
				{
					this.Text = "Select Section";
					btnAddNew.Visible = false;
					lCaption.Text = "Available Sections:";
					foreach (Section s in Globals.Project.Layout.Sections)
					{
                       
						// The resource image is only a starting value; it is replaced by the
						// thumbnail call. Every section must have at least one view.
						Image img = Resources.TubeMapBl3;
						if (s.Views[0].PageImages.Count > 0)
							img = s.Views[0].PageImages[0].Thumbnail(imlViews.ImageSize.Width);
						else if (s.Views[0].PageImages.Count == 0)
						{
							// When the first view has no page images, they are generated and the
							// first one is used. This relies on generation producing at least one
							// page image.
							s.Views[0].GeneratePageImages(false);
							img = s.Views[0].PageImages[0].Thumbnail(imlViews.ImageSize.Width);
						}
						
						if (img != null)
							imlViews.Images.Add(s.Name, img);
					}
					foreach (Section s in Globals.Project.Layout.Sections)
					{
						ListViewItem lvi = new ListViewItem();
						lvi.Tag = s;
						lvi.ImageKey = s.Name;
						lvi.Text = "Section: " + s.Name;
						lvItems.Items.Add(lvi);
					}

                } else if (mode == Mode.ResultTable)
                {
                    this.Text = "Select Result Table";
                    btnAddNew.Visible = true;
                    lCaption.Text = "Available Result Tables:";
                    foreach (GUI.ResultTable r in Globals.Project.ResultTables)
                    {
                        
                        // Takes the first page image without generating any, so each result table
                        // must already have one.
                        Image img = r.PageImages[0].Thumbnail(imlViews.ImageSize.Width);
                        if (img != null)
                            imlViews.Images.Add(r.Name, img);
                    }
                    foreach (GUI.ResultTable r in Globals.Project.ResultTables)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Tag = r;
                        lvi.Text = "Result Table: " + r.Description;
                        lvi.ImageKey = r.Name;
                        lvItems.Items.Add(lvi);
                    }

                }
                else if (mode == Mode.Chart)
                {
                    this.Text = "Select Chart";
                    btnAddNew.Visible = true;
                    lCaption.Text = "Available Charts:";
                    foreach (GUI.Chart c in Globals.Project.Charts)
                    {

                        Image img = c.PageImages[0].Thumbnail(imlViews.ImageSize.Width);
                        if (img != null)
                            imlViews.Images.Add(c.Name, img);
                    }
                    foreach (GUI.Chart c in Globals.Project.Charts)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Tag = c;
                        // Shows the description when there is one; otherwise it falls back to the
                        // name, which is always used as the image key.
                        if(string.IsNullOrEmpty(c.Description)) lvi.Text = "Chart: " + c.Name;
                        else lvi.Text = "Chart: " + c.Description;
                        lvi.ImageKey = c.Name;
                        lvItems.Items.Add(lvi);
                    }

                } else if (mode == Mode.Drawing)
                {
                    this.Text = "Select Drawing";
                    btnAddNew.Visible = true;
                    lCaption.Text = "Available Drawings:";
                    foreach (GUI.DWG c in Globals.Project.Drawings)
                    {

                        Image img = c.PageImages[0].Thumbnail(imlViews.ImageSize.Width);
                        if (img != null)
                            imlViews.Images.Add(c.Name, img);
                    }
                    foreach (GUI.DWG c in Globals.Project.Drawings)
                    {
                        ListViewItem lvi = new ListViewItem();
                        lvi.Tag = c;
                        lvi.Text = "Drawing: " + c.Name;
                        lvi.ImageKey = c.Name;
                        lvItems.Items.Add(lvi);
                    }

                }
        }
		private void btnAddNew_Click(object sender, System.EventArgs e)
		{
			AddNew = true;
			EditSelected = false;
			// Setting DialogResult on a modal form closes it and returns this value from
			// ShowDialog.
			this.DialogResult = DialogResult.OK;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			clickedOk();
		
		}
		void clickedOk()
		{
			try
			{
				// The dialog closes only when an item is selected; with no selection, OK does
				// nothing and the form stays open.
				if (lvItems.SelectedItems.Count > 0)
				{
					AddNew = false;
					EditSelected = false;
					DialogResult = DialogResult.OK;
				}
			}
			catch { }
		
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}

		

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if (lvItems.SelectedItems.Count > 0)
			{
				AddNew = false;
				EditSelected = true;
				DialogResult = DialogResult.OK;
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
            try
            {
                if (lvItems.SelectedItems.Count > 0)
                {
                    // Only a Yes answer proceeds; the prompt names the item by its list text.
                    if (MessageBox.Show("Are you sure you want to delete: " + lvItems.SelectedItems[0].Text + "?\n\nExisting copies will have to be manually deleted from drawings and reports.", "Delete Selected?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (lvItems.SelectedItems[0].Tag is GUI.Chart)
                        {
                            // Removes the object found through the Chart property, which reads the
                            // same selected Tag, then reloads so the deleted entry and its
                            // thumbnail disappear.
                            Globals.Project.Charts.Remove(this.Chart);
                            loadList();
                        }
                        else if (lvItems.SelectedItems[0].Tag is GUI.ResultTable)
                        {
                            Globals.Project.ResultTables.Remove(this.ResultTable);
                            loadList();
                        }

                    }
                }
            }
            catch { }		
		}

		/// <summary>
		/// Double-clicking an item behaves exactly like OK.
		/// </summary>
		private void lvItems_DoubleClick(object sender, System.EventArgs e)
		{
			clickedOk();
		}

		/// <summary>
		/// The components container owns the image list, so disposing it frees the thumbnails.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// imlViews is set to 96x96 here, and that width is the thumbnail size loadList requests.
		/// btnCancel together with CancelButton lets Esc close the form with Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lCaption = new System.Windows.Forms.Label();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.btnAddNew = new DevExpress.XtraEditors.SimpleButton();
			this.lvItems = new System.Windows.Forms.ListView();
			this.imlViews = new System.Windows.Forms.ImageList(this.components);
			this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
			this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// lCaption
			// 
			this.lCaption.AutoSize = true;
			this.lCaption.Location = new System.Drawing.Point(12, 9);
			this.lCaption.Name = "lCaption";
			this.lCaption.Size = new System.Drawing.Size(113, 13);
			this.lCaption.TabIndex = 10;
			this.lCaption.Text = "Available Snapshots:";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(435, 272);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(71, 22);
			this.btnCancel.TabIndex = 22;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(357, 272);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(71, 22);
			this.btnOK.TabIndex = 21;
			this.btnOK.Text = "OK";
			this.btnOK.ToolTip = "Use the selected snapshot";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnAddNew
			// 
			this.btnAddNew.Location = new System.Drawing.Point(89, 272);
			this.btnAddNew.Name = "btnAddNew";
			this.btnAddNew.Size = new System.Drawing.Size(71, 22);
			this.btnAddNew.TabIndex = 24;
			this.btnAddNew.Text = "Add New";
			this.btnAddNew.ToolTip = "Add a new snapshot";
			this.btnAddNew.Click += new System.EventHandler(this.btnAddNew_Click);
			// 
			// lvItems
			// 
			this.lvItems.HideSelection = false;
			this.lvItems.LargeImageList = this.imlViews;
			this.lvItems.Location = new System.Drawing.Point(12, 26);
			this.lvItems.Name = "lvItems";
			this.lvItems.Size = new System.Drawing.Size(494, 240);
			this.lvItems.TabIndex = 25;
			this.lvItems.UseCompatibleStateImageBehavior = false;
			this.lvItems.DoubleClick += new System.EventHandler(this.lvItems_DoubleClick);
			// 
			// imlViews
			// 
			this.imlViews.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlViews.ImageSize = new System.Drawing.Size(96, 96);
			this.imlViews.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnEdit
			// 
			this.btnEdit.Location = new System.Drawing.Point(12, 272);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(71, 22);
			this.btnEdit.TabIndex = 26;
			this.btnEdit.Text = "Edit";
			this.btnEdit.ToolTip = "Edit selected snapshot";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(166, 272);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(71, 22);
			this.btnDelete.TabIndex = 27;
			this.btnDelete.Text = "Delete";
			this.btnDelete.ToolTip = "Delete selected";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// frmSelectView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(518, 300);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.lvItems);
			this.Controls.Add(this.lCaption);
			this.Controls.Add(this.btnAddNew);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmSelectView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Snapshot";
			this.Load += new System.EventHandler(this.frmSelectView_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }
}
