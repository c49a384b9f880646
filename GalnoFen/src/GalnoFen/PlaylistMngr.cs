/*
 * A Windows Forms dialog for editing the owner window's playlists: the song library is listed on
 * the left, and one playlist, chosen in a combo box, is shown on the right in a checked list.
 * Songs are added by button, double-click, context menu or drag, and removed by button, menu or by
 * dragging them onto the form. Playlists can also be created, renamed and deleted. Edits go into a
 * local PlaylistLibrary that holds the same Playlist objects as the main window, and
 * SaveCurrentPlaylist copies the list box back into its Playlist when the combo drops down, on New
 * and on OK. OK with changes writes files through SyncPlaylistFiles and replaces the main window's
 * library, while any other close restores names, songs and presets from snapshots taken in
 * PlaylistMngr_Load. A check on a row marks a song that uses its custom layout, and the checks are
 * stored in the playlist's Presets string as '1' or '0' per row.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace GalnoFen
{
	/// <summary>
	/// Summary description for PlaylistMngr.
	/// </summary>
	public class PlaylistMngr : System.Windows.Forms.Form
	{
        /// <summary>
        /// Sizes m_bSortDirection, one sort flag for each of the song list's three columns (Name,
        /// Genre, Artist).
        /// </summary>
        private const int     SONGLIST_COLUMNS = 3;
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboPlaylists;
        private System.Windows.Forms.Button buttonRemoveSong;
        private System.Windows.Forms.Button buttonNewPlaylist;
        private System.Windows.Forms.Button buttonDeletePlaylist;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// The check state of each row is kept by the control apart from Items, so every insert,
        /// removal or clear of Items is paired with InsertItemCheck, RemoveItemCheck or
        /// ClearItemChecks at the same index to keep the two in line.
        /// </summary>
        private HBCheckedListBox listPlaylistContents;
        private System.Windows.Forms.ListView listViewSongList;
	    private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button buttonAddSong;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonRenamePlaylist;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
    
        // DragNDrop Stuff
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// Set to the working area's top-left corner when a drag starts; both QueryContinueDrag
        /// handlers subtract it from the screen mouse position before comparing it with the form's
        /// DesktopBounds. dragBoxFromMouseDown above is shared by both lists: it is set on a mouse
        /// press and emptied on release.
        /// </summary>
        private Point screenOffset;
        /// <summary>
        /// True only while DoDragDrop runs from the song list. DoDragDrop blocks until the drop
        /// ends, so the DragOver and DragDrop handlers read this flag to learn where the drag came
        /// from.
        /// </summary>
        private bool    m_bDraggingFromSongList;
        /// <summary>
        /// True only while a row of listPlaylistContents is being dragged. It makes the list refuse
        /// the drop and lets the form background accept it as a removal.
        /// </summary>
        private bool    m_bDraggingFromPlaylist;

        // Dirty flags
        private bool     m_bPlaylistChanged;
        /// <summary>
        /// Set by any key typed into the combo other than Up or Down; those two keys save the
        /// playlist first when it is set, so an edited name is stored before the selection moves.
        /// m_bPlaylistChanged above gates all of OK's saving.
        /// </summary>
        private bool     m_bPlaylistNameChanged;
        /// <summary>
        /// This flag and the two below tell the owner, through the accessors, whether the playlist
        /// that was active in the main window was rewritten, deleted or renamed during the session.
        /// </summary>
        private bool     m_bActivePlaylistChanged;
        private bool     m_bActivePlaylistDeleted;
        private bool     m_bActivePlaylistRenamed;

        // Local copies of various variables
        private int  m_nHotItem = -2;
        /// <summary>
        /// Working list of playlists for the session; it is copied back into the main window's
        /// library only on OK with changes.
        /// </summary>
        private PlaylistLibrary m_LocalPlaylistLibrary;
        /// <summary>
        /// Playlists removed during the session, by Delete or by saving an empty list;
        /// SyncPlaylistFiles deletes their files.
        /// </summary>
        private PlaylistLibrary m_DeletedPlaylists;
        /// <summary>
        /// Full paths of the files under the names playlists had before a rename; SyncPlaylistFiles
        /// deletes them. A playlist is written under its current name only when it is Dirty.
        /// </summary>
        private System.Collections.Generic.List<string> m_RenamedPlaylistFiles;
        /// <summary>
        /// The owner's playlists as they were when the dialog opened, in the same order; closing
        /// without OK gives their names, songs and presets back.
        /// </summary>
        private PlaylistLibrary m_SavedPlaylists;
        /// <summary>
        /// Toggled by each click on a column header; all flags start false, so the first click on a
        /// column passes true to ListViewItemComparer.
        /// </summary>
        private bool[] m_bSortDirection = new bool[SONGLIST_COLUMNS];
        /// <summary>
        /// Taken from Owner in PlaylistMngr_Load; later handlers use it without a null check, so
        /// they depend on the dialog having an HBMainWin as its Owner.
        /// </summary>
        private HBMainWin mainWin;


        #region Windows Form Designer generated code
        /// <summary>
        /// Builds the controls, applies the colour scheme and wires the song list's mouse, drag,
        /// sort and drawing handlers in code, then makes both lists owner-drawn. The libraries are
        /// created empty here and filled in PlaylistMngr_Load.
        /// </summary>
        public PlaylistMngr()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Runs after InitializeComponent, because the scheme is applied to controls that must
            // already exist.
            HBMainWin.ImposeColorScheme(this, HBMainWin.s_bIsXP);

            //
            // It can be too tedious to do in the designer...
            //
            listViewSongList.MouseUp           += new MouseEventHandler(listView_MouseUp);
            listViewSongList.MouseDown         += new MouseEventHandler(listView_MouseDown);
            listViewSongList.MouseMove         += new MouseEventHandler(listView_MouseMove);
            listViewSongList.MouseDoubleClick  += new MouseEventHandler(listView_MouseDoubleClick);
            listViewSongList.QueryContinueDrag += new QueryContinueDragEventHandler(listView_QueryContinueDrag);
            listViewSongList.ColumnClick       += new ColumnClickEventHandler(listView_ColumnClick);
            listViewSongList.SelectedIndexChanged += new EventHandler(listViewSongList_SelectedIndexChanged);

            listViewSongList.OwnerDraw = true; // we need to repaint the checkboxes at draw time...
            listViewSongList.DrawItem          += new DrawListViewItemEventHandler(this.listViewSongList_DrawItem);
            listViewSongList.DrawSubItem       += new DrawListViewSubItemEventHandler(this.listViewSongList_DrawSubItem);
            listViewSongList.DrawColumnHeader  += new DrawListViewColumnHeaderEventHandler(this.listViewSongList_DrawColumnHeader);

            m_LocalPlaylistLibrary = new PlaylistLibrary();
            m_DeletedPlaylists = new PlaylistLibrary(); 
            m_RenamedPlaylistFiles = new System.Collections.Generic.List<string>();
            m_SavedPlaylists = new PlaylistLibrary();
            // The close handler restores the shared Playlist objects whenever the dialog closes
            // with any result other than OK.
            this.FormClosed += new FormClosedEventHandler(PlaylistMngr_FormClosed);

            // The sample text is measured only for its height; rows are that height plus 2 pixels,
            // so they fit the HBFontSmall text drawn in listPlaylistContents_DrawItem.
            Size sz = TextRenderer.MeasureText("SomeString", HBMainWin.HBFontSmall);

            listPlaylistContents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            listPlaylistContents.ItemHeight = sz.Height + 2;
            listPlaylistContents.DrawItem   += new DrawItemEventHandler(listPlaylistContents_DrawItem);
        }
        protected override void Dispose( bool disposing )
        {
			if ( disposing )
			{
                if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. buttonOK and buttonCancel carry DialogResult values that
        /// PlaylistMngr_FormClosed reads. comboPlaylists is Sorted, so its item order follows the
        /// playlists' text and not their order in the library. AllowDrop is set on the form and on
        /// listPlaylistContents for the drag handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaylistMngr));
            this.comboPlaylists = new System.Windows.Forms.ComboBox();
            this.buttonRemoveSong = new System.Windows.Forms.Button();
            this.buttonNewPlaylist = new System.Windows.Forms.Button();
            this.buttonDeletePlaylist = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.listViewSongList = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.buttonAddSong = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRenamePlaylist = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listPlaylistContents = new HBCheckedListBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboPlaylists
            // 
            this.comboPlaylists.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboPlaylists.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.comboPlaylists.Location = new System.Drawing.Point(10, 25);
            this.comboPlaylists.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.comboPlaylists.Name = "comboPlaylists";
            this.comboPlaylists.Size = new System.Drawing.Size(195, 24);
            this.comboPlaylists.Sorted = true;
            this.comboPlaylists.TabIndex = 4;
            this.comboPlaylists.SelectedIndexChanged += new System.EventHandler(this.comboPlaylists_SelectedIndexChanged);
            this.comboPlaylists.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboPlaylists_KeyDown);
            this.comboPlaylists.DropDown += new System.EventHandler(this.comboPlaylists_DropDown);
            // 
            // buttonRemoveSong
            // 
            this.buttonRemoveSong.AllowDrop = true;
            this.buttonRemoveSong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRemoveSong.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonRemoveSong.Location = new System.Drawing.Point(10, 410);
            this.buttonRemoveSong.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonRemoveSong.Name = "buttonRemoveSong";
            this.buttonRemoveSong.Size = new System.Drawing.Size(98, 25);
            this.buttonRemoveSong.TabIndex = 7;
            this.buttonRemoveSong.Text = "Remove Song";
            this.buttonRemoveSong.UseVisualStyleBackColor = true;
            this.buttonRemoveSong.Click += new System.EventHandler(this.buttonRemoveSong_Click);
            // 
            // buttonNewPlaylist
            // 
            this.buttonNewPlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonNewPlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonNewPlaylist.Location = new System.Drawing.Point(10, 51);
            this.buttonNewPlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonNewPlaylist.Name = "buttonNewPlaylist";
            this.buttonNewPlaylist.Size = new System.Drawing.Size(98, 25);
            this.buttonNewPlaylist.TabIndex = 8;
            this.buttonNewPlaylist.Text = "New Playlist";
            this.buttonNewPlaylist.UseVisualStyleBackColor = true;
            this.buttonNewPlaylist.Click += new System.EventHandler(this.buttonNewPlaylist_Click);
            // 
            // buttonDeletePlaylist
            // 
            this.buttonDeletePlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonDeletePlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonDeletePlaylist.Location = new System.Drawing.Point(107, 51);
            this.buttonDeletePlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonDeletePlaylist.Name = "buttonDeletePlaylist";
            this.buttonDeletePlaylist.Size = new System.Drawing.Size(98, 25);
            this.buttonDeletePlaylist.TabIndex = 12;
            this.buttonDeletePlaylist.Text = "Delete Playlist";
            this.buttonDeletePlaylist.UseVisualStyleBackColor = true;
            this.buttonDeletePlaylist.Click += new System.EventHandler(this.buttonDeletePlaylist_Click);
            // 
            // buttonMoveUp
            // 
            this.buttonMoveUp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMoveUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonMoveUp.Location = new System.Drawing.Point(107, 385);
            this.buttonMoveUp.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.Size = new System.Drawing.Size(98, 25);
            this.buttonMoveUp.TabIndex = 14;
            this.buttonMoveUp.Text = "Move Up";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // buttonMoveDown
            // 
            this.buttonMoveDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonMoveDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonMoveDown.Location = new System.Drawing.Point(107, 410);
            this.buttonMoveDown.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.Size = new System.Drawing.Size(98, 25);
            this.buttonMoveDown.TabIndex = 15;
            this.buttonMoveDown.Text = "Move Down";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonOK.Location = new System.Drawing.Point(951, 480);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(80, 25);
            this.buttonOK.TabIndex = 17;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonCancel.Location = new System.Drawing.Point(872, 480);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 25);
            this.buttonCancel.TabIndex = 18;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // listViewSongList
            // 
            this.listViewSongList.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.listViewSongList.AutoArrange = false;
            this.listViewSongList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewSongList.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listViewSongList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.listViewSongList.FullRowSelect = true;
            this.listViewSongList.GridLines = true;
            this.listViewSongList.LabelWrap = false;
            this.listViewSongList.Location = new System.Drawing.Point(10, 25);
            this.listViewSongList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listViewSongList.Name = "listViewSongList";
            this.listViewSongList.Size = new System.Drawing.Size(772, 455);
            this.listViewSongList.TabIndex = 22;
            this.listViewSongList.UseCompatibleStateImageBehavior = false;
            this.listViewSongList.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 310;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Genre";
            this.columnHeader2.Width = 140;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Artist";
            this.columnHeader3.Width = 340;
            // 
            // buttonAddSong
            // 
            this.buttonAddSong.AllowDrop = true;
            this.buttonAddSong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAddSong.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonAddSong.Location = new System.Drawing.Point(10, 385);
            this.buttonAddSong.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonAddSong.Name = "buttonAddSong";
            this.buttonAddSong.Size = new System.Drawing.Size(98, 25);
            this.buttonAddSong.TabIndex = 23;
            this.buttonAddSong.Text = "Add Song";
            this.buttonAddSong.UseVisualStyleBackColor = true;
            this.buttonAddSong.Click += new System.EventHandler(this.buttonAddSong_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 127);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 14);
            this.label1.TabIndex = 24;
            this.label1.Text = "Check song to use custom layout.";
            // 
            // buttonRenamePlaylist
            // 
            this.buttonRenamePlaylist.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonRenamePlaylist.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.buttonRenamePlaylist.Location = new System.Drawing.Point(10, 77);
            this.buttonRenamePlaylist.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonRenamePlaylist.Name = "buttonRenamePlaylist";
            this.buttonRenamePlaylist.Size = new System.Drawing.Size(195, 25);
            this.buttonRenamePlaylist.TabIndex = 25;
            this.buttonRenamePlaylist.Text = "Rename Playlist...";
            this.buttonRenamePlaylist.UseVisualStyleBackColor = true;
            this.buttonRenamePlaylist.Click += new System.EventHandler(this.buttonRenamePlaylist_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.listViewSongList);
            this.groupBox1.Location = new System.Drawing.Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(795, 495);
            this.groupBox1.TabIndex = 26;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SONG LIBRARY";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listPlaylistContents);
            this.groupBox2.Controls.Add(this.comboPlaylists);
            this.groupBox2.Controls.Add(this.buttonRenamePlaylist);
            this.groupBox2.Controls.Add(this.buttonRemoveSong);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.buttonNewPlaylist);
            this.groupBox2.Controls.Add(this.buttonAddSong);
            this.groupBox2.Controls.Add(this.buttonDeletePlaylist);
            this.groupBox2.Controls.Add(this.buttonMoveUp);
            this.groupBox2.Controls.Add(this.buttonMoveDown);
            this.groupBox2.Location = new System.Drawing.Point(816, 10);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(215, 444);
            this.groupBox2.TabIndex = 27;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "PLAYLIST LIBRARY";
            // 
            // listPlaylistContents
            // 
            this.listPlaylistContents.AllowDrop = true;
            this.listPlaylistContents.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.listPlaylistContents.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listPlaylistContents.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.listPlaylistContents.FormattingEnabled = true;
            this.listPlaylistContents.Location = new System.Drawing.Point(10, 145);
            this.listPlaylistContents.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listPlaylistContents.Name = "listPlaylistContents";
            this.listPlaylistContents.Size = new System.Drawing.Size(195, 238);
            this.listPlaylistContents.TabIndex = 21;
            this.listPlaylistContents.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.listPlaylistContents_QueryContinueDrag);
            this.listPlaylistContents.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseUp);
            this.listPlaylistContents.DragOver += new System.Windows.Forms.DragEventHandler(this.listPlaylistContents_DragOver);
            this.listPlaylistContents.DragDrop += new System.Windows.Forms.DragEventHandler(this.listPlaylistContents_DragDrop);
            this.listPlaylistContents.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseMove);
            this.listPlaylistContents.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listPlaylistContents_MouseDown);
            // 
            // PlaylistMngr
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1044, 512);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(32)))), ((int)(((byte)(2)))));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PlaylistMngr";
            this.Text = "Manage Playlists";
            this.Load += new System.EventHandler(this.PlaylistMngr_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.background_DragDrop);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.background_DragOver);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }


        #endregion


        #region Accessors

        /// <summary>
        /// True when the main window's active playlist was deleted with Delete Playlist or saved
        /// with no songs.
        /// </summary>
        public bool ActivePlaylistDeleted
        {
            get
            {
                return this.m_bActivePlaylistDeleted;
            }
        }

        /// <summary>
        /// True when SaveCurrentPlaylist rewrote the songs and presets of the main window's active
        /// playlist.
        /// </summary>
        public bool ActivePlaylistChanged
        {
            get
            {
                return this.m_bActivePlaylistChanged;
            }
        }

        /// <summary>
        /// True when the main window's active playlist was renamed through the rename dialog.
        /// </summary>
        public bool ActivePlaylistRenamed
        {
            get
            {
                return this.m_bActivePlaylistRenamed;
            }
        }

        #endregion
        
        
        #region Event Handlers

        /// <summary>
        /// Keeps the Add Song button's enabled state in step with the song list selection.
        /// </summary>
        private void listViewSongList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.CheckSelectionState();
        }

        /// <summary>
        /// Joins genres with ", ": {"Rock", "Pop"} gives "Rock, Pop", and an empty array gives
        /// string.Empty. A null array throws at genres.Length.
        /// </summary>
        static string BuildGenres(string[] genres)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0, n = genres.Length; i < n; i++)
            {
                sb.Append(genres[i]);
                if (i < n - 1)
                {
                    sb.Append(", ");
                }
            }

            if (sb.Length > 0)
            {
                return sb.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Resets the dirty flags, copies and snapshots the owner's playlists, fills the song list,
        /// fits the columns and height, and selects a starting playlist. Nothing is loaded when
        /// Owner is not an HBMainWin.
        /// </summary>
        private void PlaylistMngr_Load(object sender, System.EventArgs e)
        {
            m_bPlaylistChanged       = false;
            m_bPlaylistNameChanged   = false;
            m_bActivePlaylistChanged = false;
            m_bActivePlaylistDeleted = false;
            m_bActivePlaylistRenamed = false;

            mainWin = this.Owner as HBMainWin;
            if (mainWin != null)
            {
                m_LocalPlaylistLibrary.Clear();
                // The dialog edits its own list, but it holds the same Playlist objects as the
                // main window. Edits through pl.Clear/Add therefore reach those objects; closing
                // without OK puts them back from m_SavedPlaylists.
                m_LocalPlaylistLibrary.AddRange(mainWin.m_PlaylistLibrary.ToArray());

                foreach (Playlist pl in m_LocalPlaylistLibrary)
                {
                    // Dirty is cleared on every playlist, so at OK only playlists that
                    // SaveCurrentPlaylist touched during the session are written to disk.
                    pl.Dirty = false;
                    // The snapshot keeps the name, the preset string and the song references in
                    // order; PlaylistMngr_FormClosed copies them back into the same objects by
                    // index.
                    Playlist saved = new Playlist();
                    saved.Name = pl.Name;
                    saved.Presets = pl.Presets;
                    saved.AddRange(pl);
                    m_SavedPlaylists.Add(saved);
                }

                // BeginUpdate/EndUpdate suspend redrawing while every song is added.
                listViewSongList.BeginUpdate();
                foreach (Song song in mainWin.m_SongLibrary)
                {
                    // Column 0 shows song.ToString(), and Tag keeps the Song itself for the add,
                    // drag and drawing handlers.
                    ListViewItem item = new ListViewItem(song.ToString());

                    item.Tag = song;
                    item.SubItems.Add(BuildGenres(song.m_strGenres));
                    item.SubItems.Add(song.m_strArtist);

                    listViewSongList.Items.Add(item);
                }
                listViewSongList.EndUpdate();

                //
                // Adjust the column headers to take the existing area up
                //
                int nEffectiveWidth = listViewSongList.ClientSize.Width;
                // Name gets 40% and Genre 25% of the client width, and Artist takes the rest so
                // the columns fill the width exactly; for a width of 768 this gives 307, 192 and
                // 269.
                listViewSongList.Columns[0].Width = (int)(nEffectiveWidth * 0.40f);
                listViewSongList.Columns[1].Width = (int)(nEffectiveWidth * 0.25f);
                listViewSongList.Columns[2].Width = nEffectiveWidth - (listViewSongList.Columns[0].Width + listViewSongList.Columns[1].Width);


                //
                // Adjust the total height of the listView control so that it doesn't
                // slightly overlap at the bottom.
                //
                int nExtraHeight = listViewSongList.ClientSize.Height;
                // With an empty song library there is no row to measure, and the height is kept.
                Rectangle rectItem = (listViewSongList.Items.Count > 0) ? listViewSongList.GetItemRect(0) : new Rectangle(0, nExtraHeight, 0, 0);
                // What remains is the height below the top of the first row.
                nExtraHeight -= rectItem.Y;

                int nItemHeight = rectItem.Height;

                // Reduces the remainder to at most one row height. For example, 427 pixels with
                // 17-pixel rows ends at 2, and the control shrinks by 3. A remainder equal to the
                // row height, such as 425, stops at 17, so the control shrinks by 18.
                while (nExtraHeight > nItemHeight)
                {
                    nExtraHeight -= nItemHeight;
                }

                if (nExtraHeight > 0)
                {
                    listViewSongList.SetBounds(0,0,0,listViewSongList.Height - (nExtraHeight+1), BoundsSpecified.Height);
                }

                // Fills the combo from the local library and starts with an empty song list with
                // no checks; the playlist selection below fills it.
                RefreshPlaylists(m_LocalPlaylistLibrary);
                listPlaylistContents.Items.Clear();
                listPlaylistContents.ClearItemChecks();

                //
                // Adjust the vertical placement of buttons that are moved based on the
                // new height of listPlaylistContents.
                //
                Rectangle rectButton1 = buttonAddSong.Bounds;
                // Any gap beyond 5 pixels between the bottom of the list and Add Song is removed
                // from all four buttons below it. For example, a list bottom at 370 and Add Song
                // at 385 give a shift of 15 and an adjustment of 10. The designer values give a
                // bottom of 383, so the adjustment is -3 and nothing moves.
                int nUpShift = rectButton1.Y - (listPlaylistContents.Bounds.Y + listPlaylistContents.Bounds.Height);
                int nVerticalAdjustment = nUpShift - 5;
                if (nVerticalAdjustment > 0)
                {
                    buttonAddSong.SetBounds(0, buttonAddSong.Bounds.Y - nVerticalAdjustment, 0, 0, BoundsSpecified.Y);
                    buttonRemoveSong.SetBounds(0, buttonRemoveSong.Bounds.Y - nVerticalAdjustment, 0, 0, BoundsSpecified.Y);
                    buttonMoveDown.SetBounds(0, buttonMoveDown.Bounds.Y - nVerticalAdjustment, 0, 0, BoundsSpecified.Y);
                    buttonMoveUp.SetBounds(0, buttonMoveUp.Bounds.Y - nVerticalAdjustment, 0, 0, BoundsSpecified.Y);
                }


                // Setting SelectedIndex raises comboPlaylists_SelectedIndexChanged, which loads
                // that playlist's songs. The active playlist is used unless it is the all-songs
                // list, and FindStringExact returns -1 when its name is not in the combo.
                if (m_LocalPlaylistLibrary.Count > 0)
                {
                    if ((mainWin.m_ActivePlaylist != null) &&
                        (mainWin.m_ActivePlaylist != mainWin.m_AllSongzPlaylist))
                    {
                        comboPlaylists.SelectedIndex = comboPlaylists.FindStringExact(mainWin.m_ActivePlaylist.ToString());
                    }
                    else
                    {
                        comboPlaylists.SelectedIndex = 0;
                    }
                }
                else
                {
                    // With no playlists, a free name is put in the combo text, so the first save
                    // with songs creates a playlist under that name.
                    comboPlaylists.Text = NewPlaylistName();
                }
                comboPlaylists.Focus();
            }
        }

        /// <summary>
        /// Draws a playlist row: the highlight when it is selected, a check box 1 pixel right and 2
        /// pixels down from the row corner, and the text 15 pixels to the right. Songs without a
        /// custom layout always show a disabled, unchecked box whatever their stored check state,
        /// and their text colour differs from that of custom-layout songs.
        /// </summary>
        private void listPlaylistContents_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            // Owner-draw can be asked to paint an index of -1 or one past the end, for example
            // while Items is being cleared.
            if (e.Index < 0) return;
            if (e.Index >= listPlaylistContents.Items.Count) return;

            StringFormat sf = new StringFormat();
            sf.Alignment     = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;

            Rectangle rect = e.Bounds;
            rect.X += 15;

            Point ptCheckbox = e.Bounds.Location;
            ptCheckbox.X += 1;
            ptCheckbox.Y += 2;

            Song song = listPlaylistContents.Items[e.Index] as Song;

            Color txtColor;
            if(listPlaylistContents.GetSelected(e.Index))
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                if (song.HasCustomLayout())
                {
                    txtColor = HBMainWin.TextCustomSelectedColor;
                }
                else
                {
                    txtColor = HBMainWin.TextSelectedColor;
                }
            }
            else
            {
                if (song.HasCustomLayout())
                {
                    txtColor = HBMainWin.TextCustomColor;
                }
                else
                {
                    txtColor = HBMainWin.s_bIsXP ? Color.Black : HBMainWin.TextEnabledColor;
                }
            }

            if (!song.HasCustomLayout())
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, ptCheckbox, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
            }
            else if (listPlaylistContents.GetItemCheckState(e.Index) == CheckState.Checked)
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, ptCheckbox, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal);
            }
            else
            {
                CheckBoxRenderer.DrawCheckBox(e.Graphics, ptCheckbox, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
            }
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            e.Graphics.DrawString(song.ToString(),HBMainWin.HBFontSmall,new SolidBrush(txtColor),rect,sf);
        }

        /// <summary>
        /// Paints column 0 of a song row across the item bounds, choosing the text colour by
        /// selection and by whether the song has a custom layout; DrawSubItem paints the other
        /// columns.
        /// </summary>
        private void listViewSongList_DrawItem(object sender, System.Windows.Forms.DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex < 0) return;
            if (e.ItemIndex >= listViewSongList.Items.Count) return;

            bool bIsItemSelected = listViewSongList.Items[e.ItemIndex].Selected;

            StringFormat sf = new StringFormat();
            sf.Alignment     = StringAlignment.Near;
            sf.LineAlignment = StringAlignment.Center;   

            Song tmp = (listViewSongList.Items[e.ItemIndex].Tag as Song);

            Color txtColor;
            if(bIsItemSelected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                if (tmp.HasCustomLayout())
                {
                    txtColor = HBMainWin.TextCustomSelectedColor;
                }
                else
                {
                    txtColor = HBMainWin.TextSelectedColor;
                }
            }
            else
            {
                // Unselected rows get the default background; selected rows were filled with the
                // highlight colour above.
                e.DrawBackground();
                if (tmp.HasCustomLayout())
                {
                    txtColor = HBMainWin.TextCustomColor;
                }
                else
                {
                    txtColor = HBMainWin.s_bIsXP ? Color.Black : HBMainWin.TextEnabledColor;
                }
            }
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            e.Graphics.DrawString(tmp.ToString(),HBMainWin.HBFontSmall,new SolidBrush(txtColor),e.Bounds,sf);
        }

        /// <summary>
        /// Draws the Genre and Artist cells, inset 3 pixels, in white when the row is selected;
        /// column 0 is skipped because listViewSongList_DrawItem already drew it.
        /// </summary>
        private void listViewSongList_DrawSubItem(object sender, System.Windows.Forms.DrawListViewSubItemEventArgs e)
        {
            if (e.ItemIndex < 0) return;
            if (e.ItemIndex >= listViewSongList.Items.Count) return;

            bool bIsItemSelected = listViewSongList.Items[e.ItemIndex].Selected;

            if (e.ColumnIndex > 0)
            {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;

                Color txtColor = (bIsItemSelected ? Color.White : (HBMainWin.s_bIsXP ? Color.Black : HBMainWin.TextEnabledColor));

                Rectangle tmp2 = e.Bounds;
                tmp2.X += 3;
                tmp2.Width -= 3;
                e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                e.Graphics.DrawString(e.SubItem.Text,HBMainWin.HBFontSmall,new SolidBrush(txtColor),tmp2,sf);
            }
        }

        // DrawListViewColumnHeaderEventArgs
        private void listViewSongList_DrawColumnHeader(object sender, System.Windows.Forms.DrawListViewColumnHeaderEventArgs e)
        {
            // Maps the header's TextAlign to a StringFormat; Left keeps the default Near. Headers
            // after the first are inset 3 pixels, like their cells, and the text uses
            // DialogBackgroundColor.
            StringFormat sf = new StringFormat();
            switch(e.Header.TextAlign)
            {
                case HorizontalAlignment.Center: 
                    sf.Alignment = StringAlignment.Center;
                    break;
                case HorizontalAlignment.Right: 
                    sf.Alignment = StringAlignment.Far;
                    break;
            }
            sf.LineAlignment = StringAlignment.Center;   

            e.DrawBackground();
            Rectangle tmp = e.Bounds;
            if (e.Header.Index > 0)
            {
                tmp.X += 3;
                tmp.Width -= 3;
            }
            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
            e.Graphics.DrawString(e.Header.Text,HBMainWin.HBFontSmall,new SolidBrush(HBMainWin.DialogBackgroundColor),tmp,sf);
        }

        #endregion


        #region private Helper Methods

        /// <summary>
        /// Tries "Playlist1", "Playlist2" and so on, returning the first name FindName does not
        /// find in the local library; with Playlist1 and Playlist3 present, it returns "Playlist2".
        /// </summary>
        private string NewPlaylistName()
        {
            int count = 1;
            string value;
            while (true)
            {
                value = "Playlist" + count.ToString();
                if (m_LocalPlaylistLibrary.FindName(value) == null)
                {
                    return value;
                }
                count++;
            }
        }

        /// <summary>
        /// Disposes the context menu and clears the property, so the next right-click builds a
        /// fresh one. It is called only after a menu command; a menu dismissed without a choice
        /// stays attached and is shown again.
        /// </summary>
        private void CloseContextMenu(Control ct)
        {
            ct.ContextMenu.Dispose();
            ct.ContextMenu = null;
        }
        
        #endregion


        #region Handlers for the SongList (left) Window

        /// <summary>
        /// Appends every selected song to the end of the playlist list, so a song can appear more
        /// than once. Each Add selects the new row, so the last added row ends up selected, and
        /// songs with a custom layout are checked.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView icon = sender as ListView;
            if (icon == null) return;

            if (icon.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in icon.SelectedItems)
                {
                    Song tmp = item.Tag as Song;

                    this.listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(tmp);
                    if (tmp.HasCustomLayout())
                    {
                        this.listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex,CheckState.Checked);
                    }
                }
                m_bPlaylistChanged = true;
                this.CheckSelectionState();
            }
        }

        /// <summary>
        /// Centres a box of SystemInformation.DragSize on the press point; for a 4×4 size at
        /// (100,50) it spans (98,48) to (102,52). MouseMove starts a drag once the pointer leaves
        /// it, and an empty box means no drag.
        /// </summary>
        private void listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView icon = sender as ListView;
            if (icon == null) return;

            if (icon.SelectedItems.Count > 0)
            {
                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width/2), e.Y - (dragSize.Height/2)), dragSize);
            }
            else
            {
                dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        /// <summary>
        /// The menu item's Tag holds the ListView that was stored when the menu was built. The
        /// selected songs are added as with Add Song, and the menu is then disposed.
        /// </summary>
        private void MenuAddToPlaylist_Click(object sender, System.EventArgs e)
        {
            MenuItem theMenu = sender as MenuItem;
            ListView lv = theMenu.Tag as ListView;

            if (lv.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in lv.SelectedItems)
                {
                    Song tmp = item.Tag as Song;

                    this.listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(tmp);
                    if (tmp.HasCustomLayout())
                    {
                        this.listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex, CheckState.Checked);
                    }
                }
            }
            m_bPlaylistChanged = true;
            this.CheckSelectionState();
            CloseContextMenu(lv);
        }

        /// <summary>
        /// On a right-click with a selection, builds the one-item menu the first time and then
        /// reuses it until CloseContextMenu disposes it.
        /// </summary>
        private void listView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Reset the drag rectangle when the mouse button is raised.
            dragBoxFromMouseDown = Rectangle.Empty;

            if (e.Button == MouseButtons.Right)
            {
                ListView icon = sender as ListView;
                if (icon == null) return;

                if (icon.SelectedItems.Count > 0)
                {
                    if (icon.ContextMenu == null)
                    {
                        icon.ContextMenu = new ContextMenu();
                        MenuItem startItem = new MenuItem("Add to Playlist",new System.EventHandler(MenuAddToPlaylist_Click));
                        startItem.Tag = icon;
                        icon.ContextMenu.MenuItems.Add(startItem);
                    }
                    icon.ContextMenu.Show(icon, new Point(e.X, e.Y));
                }
            }

        }

        /// <summary>
        /// Records the row under the pointer in m_nHotItem, or -2 for none, then starts a drag when
        /// the left button is held outside the drag box. The drag data is the
        /// SelectedListViewItemCollection that listPlaylistContents_DragOver and DragDrop test for,
        /// and the flag is cleared when the blocking DoDragDrop returns.
        /// </summary>
        private void listView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListView icon = sender as ListView;
            if (icon == null) return;

            ListViewItem hItem = icon.GetItemAt(e.Location.X, e.Location.Y);
            m_nHotItem = (hItem == null) ? -2 : icon.Items.IndexOf(hItem);

            if (icon.SelectedItems.Count <= 0)
            {
                return;
            }

            if (((e.Button & MouseButtons.Left) == MouseButtons.Left) &&
                (dragBoxFromMouseDown != Rectangle.Empty) &&
                (!dragBoxFromMouseDown.Contains(e.X, e.Y)))
            {
                screenOffset = SystemInformation.WorkingArea.Location;
                m_bDraggingFromSongList = true;
                icon.DoDragDrop(icon.SelectedItems,DragDropEffects.All);
                m_bDraggingFromSongList = false;
            }
        }

        // listView QueryContinueDrag
        private void listView_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            // Control.MousePosition is in screen coordinates while DesktopBounds is relative to
            // the working area, so screenOffset is subtracted first; with a 40-pixel taskbar at
            // the top, a mouse Y of 140 becomes 100.
            ListView icon = sender as ListView;

            if (icon != null)
            {
                Form form = icon.FindForm(); 

                //Cancel the drag if the mouse moves off the form.
                if ( ((Control.MousePosition.X - screenOffset.X) < form.DesktopBounds.Left) ||
                     ((Control.MousePosition.X - screenOffset.X) > form.DesktopBounds.Right) ||
                     ((Control.MousePosition.Y - screenOffset.Y) < form.DesktopBounds.Top) ||
                     ((Control.MousePosition.Y - screenOffset.Y) > form.DesktopBounds.Bottom))
                {
                    e.Action = DragAction.Cancel;
                }
            }
        }

        // listView ColumnClick
        private void listView_ColumnClick(object o, ColumnClickEventArgs e)
        {
            // Invert the direction of this column
            m_bSortDirection[e.Column] = !m_bSortDirection[e.Column];

            // Determine what the last sort was and if the order was changed
            listViewSongList.ListViewItemSorter = new ListViewItemComparer(e.Column, m_bSortDirection[e.Column]);
        }
        #endregion


        #region Handlers for the Playlist Contents (middle) ListBox

        /// <summary>
        /// Only a song-list drag carrying the item collection gets the Copy cursor. A drag from
        /// this list itself gets None, so rows are not reordered by dropping. For any other drag,
        /// Effect is left as it is.
        /// </summary>
        private void listPlaylistContents_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Show the cursor appropriately:
            if (m_bDraggingFromSongList)
            {
                if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)))
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                }
                else
                {
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
            }

            // We don't allow internal drag effects; just reordering entries
            if (m_bDraggingFromPlaylist)
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// Appends each dropped song when the effect is Copy, checking those with a custom layout;
        /// the dirty flag and button states are updated after each song.
        /// </summary>
        private void listPlaylistContents_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (m_bDraggingFromSongList)
            {
                if (e.Data.GetDataPresent(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)))
                {
                    foreach(ListViewItem item in (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(System.Windows.Forms.ListView.SelectedListViewItemCollection)))
                    {
                        Song song = (Song)item.Tag;
                        if (e.Effect == DragDropEffects.Copy)
                        {
                            this.listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(song);
                            if (song.HasCustomLayout())
                            {
                                this.listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex,CheckState.Checked);
                            }
                            m_bPlaylistChanged = true;
                            this.CheckSelectionState();
                        }
                    }
                }
            }
        }

        #endregion
        
        
        #region Methods / Handlers of the singular Playlist Controls (right)

        /// <summary>
        /// Saves the shown playlist before the user picks another one, because the pick raises
        /// comboPlaylists_SelectedIndexChanged, which replaces the list contents.
        /// </summary>
        private void comboPlaylists_DropDown(object sender, System.EventArgs e)
        {
            this.SaveCurrentPlaylist();
        }

        /// <summary>
        /// Reloads the list from the selected Playlist. Items and checks are cleared first so that
        /// check index i matches song i, and each song whose preset UseSongPreset reports is then
        /// checked.
        /// </summary>
        private void comboPlaylists_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.listPlaylistContents.Items.Clear();
            this.listPlaylistContents.ClearItemChecks();

            Playlist pl = comboPlaylists.SelectedItem as Playlist;
            this.listPlaylistContents.Items.AddRange(pl.ToArray());

            for (int i = 0; i < pl.Count; i++)
            {
                if (pl.UseSongPreset(i))
                {
                    this.listPlaylistContents.SetItemCheckState(i, CheckState.Checked);
                }
            }

            this.CheckSelectionState();
        }

        /// <summary>
        /// Keeps a valid selection whenever the list has rows, moving an out-of-range index to 0.
        /// Move Up and Move Down need at least two rows, Remove needs one, and Add Song needs a
        /// selection in the song list.
        /// </summary>
        private void CheckSelectionState()
        {
            // Check / Adjust the selection
            int cCount = this.listPlaylistContents.Items.Count;
            if (cCount > 0)
            {
                if ((this.listPlaylistContents.SelectedIndex < 0) ||
                    (this.listPlaylistContents.SelectedIndex >= cCount))
                {
                    this.listPlaylistContents.SelectedIndex = 0;
                }

                this.buttonMoveUp.Enabled     = (cCount > 1);
                this.buttonMoveDown.Enabled   = (cCount > 1);
                this.buttonRemoveSong.Enabled = true;
            }
            else
            {
                this.buttonMoveUp.Enabled     = false;
                this.buttonMoveDown.Enabled   = false;
                this.buttonRemoveSong.Enabled = false;
            }

            // Check the SongList's item count
            this.buttonAddSong.Enabled = this.listViewSongList.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Up and Down change the selection of a closed combo, so an edited name is saved first.
        /// Any other key, including Tab or Shift, marks both the name and the playlists as changed.
        /// </summary>
        private void comboPlaylists_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.KeyCode == Keys.Up) ||
                (e.KeyCode == Keys.Down))
            {
                if (m_bPlaylistNameChanged)
                {
                    SaveCurrentPlaylist();
                }
            }
            else
            {
                m_bPlaylistNameChanged = true;
                m_bPlaylistChanged = true;
            }
        }

        /// <summary>
        /// Rebuilds the combo items from the library in index order; the combo then sorts them by
        /// their text.
        /// </summary>
        private void RefreshPlaylists(PlaylistLibrary pll)
        {
            comboPlaylists.Items.Clear();
            for (int i = 0; i < pll.Count; i++)
            {
                comboPlaylists.Items.Add(pll[i]);
            }
        }

        /// <summary>
        /// Saves the shown playlist, then shows a free name with an empty list. The Playlist object
        /// is created only by a later SaveCurrentPlaylist with at least one song.
        /// </summary>
        private void buttonNewPlaylist_Click(object sender, System.EventArgs e)
        {
            this.SaveCurrentPlaylist();
            comboPlaylists.Text = NewPlaylistName();

            this.listPlaylistContents.Items.Clear();
            this.listPlaylistContents.ClearItemChecks();
            this.CheckSelectionState();
        }

        /// <summary>
        /// Acts only when an existing playlist is selected, not a typed new name. It asks for
        /// confirmation with No as the default, removes the object from the local library, queues
        /// its file for deletion, then selects the first remaining playlist in sorted order or
        /// proposes a free name.
        /// </summary>
        private void buttonDeletePlaylist_Click(object sender, System.EventArgs e)
        {
            Playlist pl = comboPlaylists.SelectedItem as Playlist;
            if (pl != null)
            {
                DialogResult dr = MessageBox.Show("Do you really want to delete this playlist?", "Delete Playlist",MessageBoxButtons.YesNo,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No)
                {
                    return;
                }

                m_DeletedPlaylists.Add(pl);

                m_LocalPlaylistLibrary.Remove(pl);
                this.RefreshPlaylists(m_LocalPlaylistLibrary);
                if (pl == mainWin.m_ActivePlaylist)
                {
                    m_bActivePlaylistDeleted = true;
                }

                this.listPlaylistContents.Items.Clear();
                this.listPlaylistContents.ClearItemChecks();

                if (m_LocalPlaylistLibrary.Count > 0)
                {
                    comboPlaylists.SelectedIndex = 0;
                }
                else
                {
                    comboPlaylists.Text = this.NewPlaylistName();
                }
                m_bPlaylistChanged = true;
                this.CheckSelectionState();
            }
        }

        /// <summary>
        /// Opens RenamePlaylist seeded with the current combo text. When confirmed for an existing
        /// playlist, it queues the old file path and renames the shared object in place;
        /// PlaylistMngr_FormClosed restores the name when the dialog does not close with OK.
        /// </summary>
        private void buttonRenamePlaylist_Click(object sender, System.EventArgs e)
        {
            RenamePlaylist rnp = new RenamePlaylist();
            rnp.Owner = this;
            rnp.SetOldName(comboPlaylists.Text);

            if (rnp.ShowDialog() == DialogResult.OK)
            {
                Playlist pl = comboPlaylists.SelectedItem as Playlist;
                if (pl != null)
                {
                    // The old file is <playlist folder>/<old name>.hbp; a playlist named Gig maps
                    // to Gig.hbp.
                    m_RenamedPlaylistFiles.Add(Path.Combine(mainWin.PlaylistFolder(), pl.Name + ".hbp"));
                    pl.Name = rnp.NewName;
                    this.RefreshPlaylists(m_LocalPlaylistLibrary);
                    if (pl == mainWin.m_ActivePlaylist)
                    {
                        m_bActivePlaylistRenamed = true;
                    }
                    comboPlaylists.Text = rnp.NewName;
                    m_bPlaylistChanged = true;
                    this.CheckSelectionState();
                }
            }
        }

        /// <summary>
        /// Same adding rule as a double-click: each selected song is appended and selected in turn,
        /// and songs with a custom layout are checked.
        /// </summary>
        private void buttonAddSong_Click(object sender, System.EventArgs e)
        {
            if (listViewSongList.SelectedItems.Count > 0)
            {
                foreach (ListViewItem item in listViewSongList.SelectedItems)
                {
                    Song tmp = item.Tag as Song;

                    this.listPlaylistContents.SelectedIndex = listPlaylistContents.Items.Add(tmp);
                    if (tmp.HasCustomLayout())
                    {
                        this.listPlaylistContents.SetItemCheckState(listPlaylistContents.SelectedIndex,CheckState.Checked);
                    }
                }
                m_bPlaylistChanged = true;
                this.CheckSelectionState();
            }
        }

        private void buttonRemoveSong_Click(object sender, System.EventArgs e)
        {
            this.RemoveSelectedSong();
        }

        /// <summary>
        /// Removes the selected row and its check at the same index, then selects the row above it.
        /// Removing index 3 of 5 selects 2, removing index 0 of 3 selects the new row 0, and
        /// removing the only row selects -1, leaving no selection.
        /// </summary>
        private void RemoveSelectedSong()
        {
            if (this.listPlaylistContents.SelectedIndex >= 0)
            {
                int selectedIndex = this.listPlaylistContents.SelectedIndex;
                this.listPlaylistContents.Items.RemoveAt(selectedIndex);
                this.listPlaylistContents.RemoveItemCheck(selectedIndex);
                m_bPlaylistChanged = true;
                if (selectedIndex >= 1)
                {
                    selectedIndex--;
                }
                if (selectedIndex >= listPlaylistContents.Items.Count)
                {
                    selectedIndex = listPlaylistContents.Items.Count - 1;
                }

                this.listPlaylistContents.SelectedIndex = selectedIndex;
                this.CheckSelectionState();
            }
        }

        /// <summary>
        /// Removes the selected row and inserts it one place higher with its saved check state; the
        /// top row wraps to the bottom. The state is read before RemoveItemCheck discards it, and
        /// BeginUpdate/EndUpdate hide the intermediate list.
        /// </summary>
        private void MoveSelectedSongUp()
        {
            Song song = this.listPlaylistContents.SelectedItem as Song;
            if (song != null)
            {
                this.listPlaylistContents.BeginUpdate();

                int index = this.listPlaylistContents.SelectedIndex;
                CheckState tmpState = listPlaylistContents.GetItemCheckState(index);

                this.listPlaylistContents.Items.RemoveAt(index);
                this.listPlaylistContents.RemoveItemCheck(index);
                if (index >= 1)
                {
                    index--;
                    this.listPlaylistContents.Items.Insert(index,song);
                    this.listPlaylistContents.InsertItemCheck(index);
                }
                else
                {
                    // Wrap case: with 4 rows, the row at index 0 is appended and ends at index 3.
                    index = this.listPlaylistContents.Items.Add(song);
                }
                listPlaylistContents.SetItemCheckState(index, tmpState);
                this.listPlaylistContents.SelectedIndex = index;

                this.listPlaylistContents.EndUpdate();
                m_bPlaylistChanged = true;
            }
        }

        /// <summary>
        /// Moves the selected row one place lower with its check state; the bottom row wraps to the
        /// top. With 4 rows, index 1 goes to 2; index 3 leaves 3 rows after removal, 3 &lt; 3
        /// fails, and it is reinserted at 0.
        /// </summary>
        private void MoveSelectedSongDown()
        {
            Song song = this.listPlaylistContents.SelectedItem as Song;
            if (song != null)
            {
                this.listPlaylistContents.BeginUpdate();

                int index = this.listPlaylistContents.SelectedIndex;
                CheckState tmpState = listPlaylistContents.GetItemCheckState(index);

                this.listPlaylistContents.Items.RemoveAt(index);
                this.listPlaylistContents.RemoveItemCheck(index);
                if (index < this.listPlaylistContents.Items.Count)
                {
                    index++;
                }
                else
                {
                    index = 0;
                }
                this.listPlaylistContents.Items.Insert(index,song);
                this.listPlaylistContents.InsertItemCheck(index);

                listPlaylistContents.SetItemCheckState(index, tmpState);
                this.listPlaylistContents.SelectedIndex = index;

                this.listPlaylistContents.EndUpdate();
                m_bPlaylistChanged = true;
            }
        }

        private void buttonMoveUp_Click(object sender, System.EventArgs e)
        {
            this.MoveSelectedSongUp();
        }

        private void buttonMoveDown_Click(object sender, System.EventArgs e)
        {
            this.MoveSelectedSongDown();
        }

        /// <summary>
        /// The Tag of each menu item holds the list box it was built for. Each of the three menu
        /// handlers runs its command and then disposes the menu.
        /// </summary>
        private void MenuRemove_Click(object sender, System.EventArgs e)
        {
            MenuItem theMenu = sender as MenuItem;
            ListBox lb = theMenu.Tag as ListBox;

            this.RemoveSelectedSong();
            CloseContextMenu(lb);
        }

        private void MenuMoveUp_Click(object sender, System.EventArgs e)
        {
            MenuItem theMenu = sender as MenuItem;
            ListBox lb = theMenu.Tag as ListBox;

            this.MoveSelectedSongUp();
            CloseContextMenu(lb);
        }

        private void MenuMoveDown_Click(object sender, System.EventArgs e)
        {
            MenuItem theMenu = sender as MenuItem;
            ListBox lb = theMenu.Tag as ListBox;

            this.MoveSelectedSongDown();
            CloseContextMenu(lb);
        }
        #endregion


        #region Handlers for the Playlist List (right)

        /// <summary>
        /// Selects the row under the pointer, or none (-1) when there is no row there. A press
        /// inside the leftmost 14 pixels of the row, where the check box is drawn, toggles the
        /// check, but only for songs with a custom layout. The drag box is then set as in the song
        /// list, and Invalidate with Update repaints at once so the new check shows.
        /// </summary>
        private void listPlaylistContents_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListBox icon = sender as ListBox;

            // Update the selection to the item under the cursor
            icon.SelectedIndex = icon.IndexFromPoint(e.Location);
            if (icon.SelectedIndex >= 0)
            {
                Rectangle rect = icon.GetItemRectangle(icon.SelectedIndex);
                rect.Width = 14;
                if(rect.Contains(e.Location))
                {
                    Song song = listPlaylistContents.Items[icon.SelectedIndex] as Song;
                    if (song.HasCustomLayout())
                    {
                        if (listPlaylistContents.GetItemCheckState(icon.SelectedIndex) != CheckState.Checked)
                        {
                            this.listPlaylistContents.SetItemCheckState(icon.SelectedIndex, CheckState.Checked);
                        }
                        else
                        {
                            this.listPlaylistContents.SetItemCheckState(icon.SelectedIndex, CheckState.Unchecked);
                        }
                        m_bPlaylistChanged = true;
                    }
                }

                Size dragSize = SystemInformation.DragSize;
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width/2), e.Y - (dragSize.Height/2)), dragSize);
            }
            else
            {
                dragBoxFromMouseDown = Rectangle.Empty;
            }

            icon.Invalidate();
            icon.Update();
        }

        /// <summary>
        /// On a right-click with a selected row, builds a Remove / separator / Move Up / Move Down
        /// menu the first time and reuses it until a command disposes it.
        /// </summary>
        private void listPlaylistContents_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Reset the drag rectangle when the mouse button is raised.
            dragBoxFromMouseDown = Rectangle.Empty;

            if (e.Button == MouseButtons.Right)
            {
                ListBox icon = sender as ListBox;

                // Selection got cleared...
                if (icon.SelectedItem != null)
                {
                    if (icon.ContextMenu == null)
                    {
                        icon.ContextMenu = new ContextMenu();
                        MenuItem item1 = new MenuItem("Remove",new System.EventHandler(MenuRemove_Click));
                        item1.Tag = icon;
                        icon.ContextMenu.MenuItems.Add(item1);
                        icon.ContextMenu.MenuItems.Add(new MenuItem("-"));
                        MenuItem item2 = new MenuItem("Move Up", new System.EventHandler(MenuMoveUp_Click));
                        item2.Tag = icon;
                        icon.ContextMenu.MenuItems.Add(item2);
                        MenuItem item3 = new MenuItem("Move Down", new System.EventHandler(MenuMoveDown_Click));
                        item3.Tag = icon;
                        icon.ContextMenu.MenuItems.Add(item3);
                    }
                    icon.ContextMenu.Show(icon, new Point(e.X, e.Y));
                }
            }

        }

        /// <summary>
        /// The drag data is the selected Song itself. The list refuses it in
        /// listPlaylistContents_DragOver, and the form background accepts it as Move, which removes
        /// the row.
        /// </summary>
        private void listPlaylistContents_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ListBox icon = sender as ListBox;
            if (icon == null) return;

            if (icon.SelectedItem == null) return;

            if (((e.Button & MouseButtons.Left) == MouseButtons.Left) &&
                (dragBoxFromMouseDown != Rectangle.Empty) &&
                (!dragBoxFromMouseDown.Contains(e.X, e.Y)))
            {
                screenOffset = SystemInformation.WorkingArea.Location;
                m_bDraggingFromPlaylist = true;
                icon.DoDragDrop(icon.SelectedItem,DragDropEffects.All);
                m_bDraggingFromPlaylist = false;
            }
        }

        // listPlaylistContents QueryContinueDrag
        private void listPlaylistContents_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
            // Cancels the drag when the pointer leaves the form, using the same screenOffset
            // conversion as the song list's handler.
            ListBox icon = sender as ListBox; if (icon == null) return;

            Form form = icon.FindForm(); 

            //Cancel the drag if the mouse moves off the form.
            if ( ((Control.MousePosition.X - screenOffset.X) < form.DesktopBounds.Left) ||
                ((Control.MousePosition.X - screenOffset.X) > form.DesktopBounds.Right) ||
                ((Control.MousePosition.Y - screenOffset.Y) < form.DesktopBounds.Top) ||
                ((Control.MousePosition.Y - screenOffset.Y) > form.DesktopBounds.Bottom))
            {
                e.Action = DragAction.Cancel;
            }
        }
        #endregion


        #region Handlers for all areas / controls of this window

        /// <summary>
        /// The form accepts only a drag from the playlist list carrying a Song, with Move;
        /// everything else, including song-list items, gets None.
        /// </summary>
        private void background_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Show the cursor appropriately:
            if (m_bDraggingFromPlaylist)
            {
                if (!e.Data.GetDataPresent(typeof(Song)))
                {
                    e.Effect = DragDropEffects.None;
                }
                else
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Removes the dropped song's row and its check, then moves the selection to the row above,
        /// with the same rule as RemoveSelectedSong.
        /// </summary>
        private void background_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (m_bDraggingFromPlaylist)
            {
                if (e.Data.GetDataPresent(typeof(Song)))
                {
                    Song song = (Song)e.Data.GetData(typeof(Song));
                    if (e.Effect == DragDropEffects.Move)
                    {
                        int selectedIndex = this.listPlaylistContents.Items.IndexOf(song);
                        this.listPlaylistContents.Items.Remove(song);
                        this.listPlaylistContents.RemoveItemCheck(selectedIndex);
                        m_bPlaylistChanged = true;
                        if (selectedIndex >= 1)
                        {
                            selectedIndex--;
                        }
                        if (selectedIndex >= listPlaylistContents.Items.Count)
                        {
                            selectedIndex = listPlaylistContents.Items.Count - 1;
                        }

                        this.listPlaylistContents.SelectedIndex = selectedIndex;

                        this.CheckSelectionState();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds one character per row, '1' for checked and '0' otherwise; rows checked,
        /// unchecked, checked give "101", and an empty list gives "".
        /// </summary>
        private string GetPresetStringFromCheckBoxes()
        {
            char[] buffer = new char[listPlaylistContents.Items.Count];
            for (int i = 0; i < listPlaylistContents.Items.Count; i++)
            {
                if (listPlaylistContents.GetItemCheckState(i) == CheckState.Checked)
                {
                    buffer[i] = '1';
                }
                else
                {
                    buffer[i] = '0';
                }
            }

            string strPresets = new string(buffer);
            return strPresets;
        }

        /// <summary>
        /// Writes the list box into the playlist named by the combo text. If the list is empty, an
        /// existing playlist is removed and queued for file deletion. If the playlist exists, its
        /// songs and presets are replaced in place. Otherwise a new playlist is created, added and
        /// the library sorted. Changed playlists are marked Dirty for SyncPlaylistFiles, and an
        /// empty combo text saves nothing.
        /// </summary>
        private void SaveCurrentPlaylist()
        {
            // Cleared before any checks, so the arrow-key save in comboPlaylists_KeyDown does not
            // repeat until more typing.
            m_bPlaylistNameChanged = false;
            if (this.comboPlaylists.Text != string.Empty)
            {
                Playlist pl = m_LocalPlaylistLibrary.FindName(this.comboPlaylists.Text);
                if (this.listPlaylistContents.Items.Count == 0)
                {
                    if (pl != null)
                    {
                        m_DeletedPlaylists.Add(pl);
                        m_LocalPlaylistLibrary.Remove(pl);
                        if (pl == mainWin.m_ActivePlaylist)
                        {
                            this.m_bActivePlaylistDeleted = true;
                        }
                    }
                }
                else if(pl != null)
                {
                    // This object is shared with the main window, so the main window sees the new
                    // contents at once; the snapshot restore on close undoes this when the dialog
                    // does not close with OK.
                    pl.Clear();
                    foreach(Song s in this.listPlaylistContents.Items)
                    {
                        pl.Add(s);
                    }
                    pl.Presets = GetPresetStringFromCheckBoxes();
                    pl.Dirty = true;
                    if (pl == mainWin.m_ActivePlaylist)
                    {
                        this.m_bActivePlaylistChanged = true;
                    }
                }
                else
                {
                    // A new name with songs creates a playlist here; a new name with an empty list
                    // creates nothing.
                    pl = PlaylistLibrary.CreatePlaylist(
                        this.comboPlaylists.Text,
                        this.listPlaylistContents.Items);
                    m_LocalPlaylistLibrary.Add(pl);
                    // The library is sorted after the new playlist is added, before the combo is
                    // rebuilt from it.
                    m_LocalPlaylistLibrary.Sort();
                    pl.Presets = GetPresetStringFromCheckBoxes();
                    pl.Dirty = true;
                }
                // Rebuilds the combo so that added or removed playlists show up.
                this.RefreshPlaylists(m_LocalPlaylistLibrary);
            }
        }

        /// <summary>
        /// Deletes files for old names, then files of deleted playlists, then writes every Dirty
        /// playlist and clears its flag. Writing comes last, so a path deleted in the first two
        /// steps is written again when a dirty playlist now uses that name.
        /// </summary>
        private void SyncPlaylistFiles()
        {
            // Sync Step 1: Renamed Playlists
            foreach (string filename in m_RenamedPlaylistFiles)
            {
                // Errors are ignored, for example when the old file is missing.
                try
                {
                    File.Delete(filename);
                }
                catch { }
            }

            // Sync Step 2: Deleted Playlists
            foreach (Playlist tmp in m_DeletedPlaylists)
            {
                // Deleted playlists' files are removed in the playlist folder.
                PlaylistLibrary.DeletePlaylistFile(mainWin.PlaylistFolder(), tmp);
            }

            // Sync Step 3: Everything that changed since SAVE or the last startup
            foreach (Playlist tmp in m_LocalPlaylistLibrary)
            {
                // Only playlists marked Dirty by SaveCurrentPlaylist during the session are
                // written.
                if (tmp.Dirty)
                {
                    tmp.Dirty = false;
                    PlaylistLibrary.CreatePlaylistFile(mainWin.PlaylistFolder(), tmp);
                }
            }
        }

        /// <summary>
        /// With changes, saves the shown playlist, syncs the files and makes the main window's
        /// library hold the local list in sorted order. buttonOK carries DialogResult.OK, which
        /// PlaylistMngr_FormClosed reads to skip the restore.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            if (m_bPlaylistChanged)
            {
                this.SaveCurrentPlaylist();
                this.SyncPlaylistFiles();

                mainWin.m_PlaylistLibrary.Clear();
                mainWin.m_PlaylistLibrary.AddRange(m_LocalPlaylistLibrary.ToArray());
                mainWin.m_PlaylistLibrary.Sort();
            }
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Cancel discards the changes; PlaylistMngr_FormClosed puts back the playlist objects
            // already edited through SaveCurrentPlaylist or Rename.
            Close();
        }

        /// <summary>
        /// For any result other than OK, including the title-bar close, puts the snapshot's name,
        /// presets and songs back into each shared Playlist. Snapshot i is paired with entry i of
        /// the main window's library, which still has its order from load because only OK replaces
        /// it. Playlists created in the session never reached that library, and deleted ones were
        /// removed only from the local list.
        /// </summary>
        private void PlaylistMngr_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.DialogResult == DialogResult.OK)
            {
                return;
            }
            for (int i = 0; i < m_SavedPlaylists.Count; i++)
            {
                Playlist pl = mainWin.m_PlaylistLibrary[i];
                pl.Name = m_SavedPlaylists[i].Name;
                pl.Presets = m_SavedPlaylists[i].Presets;
                pl.Clear();
                pl.AddRange(m_SavedPlaylists[i]);
            }
        }
	}
}
