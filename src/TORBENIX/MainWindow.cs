/*
 * The main window: its menu bar and the workspace area. Each part of the program adds the menu
 * entries that open its dialogs or run its actions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DVR.Basics;
using TORBENIX.Authoring;
using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;

namespace TORBENIX
{
    /// <summary>
    /// Builds all its menus in code and keeps the workspace in step with ProjectManager and
    /// UndoController events, which it subscribes to in the constructor and drops again in Dispose.
    /// </summary>
    public class MainWindow : Form
    {
        private readonly MenuStrip mainMenu = new MenuStrip();
        private readonly ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
        private readonly ToolStripMenuItem editMenu = new ToolStripMenuItem("&Edit");

        public MainWindow()
        {
            // Registers itself as the global main window; Dispose clears this only while it still
            // points here.
            Globals.MainWindow = this;
            Text = "TORBENIX";
            Width = 900;
            Height = 600;
            // Set in the constructor because the property is get-only; it is docked to fill the
            // area the menu strip leaves.
            WorkspaceView = new WorkspaceView { Dock = DockStyle.Fill };
            // The item order is fixed: the opening handler below enables indexes 2 to 5 (Save,
            // Save as, Close, Add recordings) by position, so inserting an item above them shifts
            // which ones get disabled.
            fileMenu.DropDownItems.Add("&New...", null, (s, e) => WithName("New project", false, NewProject));
            fileMenu.DropDownItems.Add("&Open...", null, (s, e) => WithName("Open project", true, OpenProject));
            fileMenu.DropDownItems.Add("&Save", null, (s, e) => SaveProject(null));
            fileMenu.DropDownItems.Add("Save &as...", null, (s, e) => WithName("Save project as", false, SaveProject));
            fileMenu.DropDownItems.Add("&Close", null, (s, e) => ProjectManager.Close());
            // AddRecordings returns at once for a null or empty list of chosen files.
            fileMenu.DropDownItems.Add("Add &recordings...", null, (s, e) => AddRecordings(DocumentManager.ShowOpen(FileFormats.Recordings, true, true, false)));
            fileMenu.DropDownItems.Add(new ToolStripSeparator());
            fileMenu.DropDownItems.Add("E&xit", null, (s, e) => Close());
            ToolStripMenuItem undo = new ToolStripMenuItem("&Undo", null, (s, e) => UndoController.Undo(), Keys.Control | Keys.Z);
            ToolStripMenuItem redo = new ToolStripMenuItem("&Redo", null, (s, e) => UndoController.Redo(), Keys.Control | Keys.Y);
            ToolStripMenuItem teletext = new ToolStripMenuItem("&Teletext page...", null, (s, e) => ChooseTeletextPage());
            editMenu.DropDownItems.AddRange(new ToolStripItem[] { undo, redo, teletext });
            // Enabled states are worked out each time the menu opens; Teletext needs a selected
            // recording with at least one teletext track, and == true turns the null of no
            // recording into false.
            editMenu.DropDownOpening += (s, e) =>
            {
                undo.Enabled = UndoController.CanUndo;
                redo.Enabled = UndoController.CanRedo;
                teletext.Enabled = Context.Recording?.OtherTracks.OfType<TeletextTrack>().Any() == true;
            };
            fileMenu.DropDownOpening += (s, e) =>
            {
                // These four items need an open project; New, Open, the separator (index 6) and
                // Exit stay enabled.
                for (int n = 2; n <= 5; n++)
                    fileMenu.DropDownItems[n].Enabled = ProjectManager.Current != null;
            };
            ToolStripMenuItem menusMenu = new ToolStripMenuItem("&Menus");
            // Items 0 to 2 here are the indexes the opening handler below reads.
            menusMenu.DropDownItems.Add("&Automatic menus", null, (s, e) => BuildAutomaticMenus());
            menusMenu.DropDownItems.Add("Apply &style...", null, (s, e) => WithStyle(ApplyStyle));
            menusMenu.DropDownItems.Add("Apply &default style", null, (s, e) => ApplyStyle(StyleManager.DefaultStyle));
            menusMenu.DropDownOpening += (s, e) =>
            {
                // With no project the lifted comparison is false, so Automatic menus stays
                // disabled; a project without recordings disables it too.
                menusMenu.DropDownItems[0].Enabled = ProjectManager.Current?.VideoTracks.Count > 0;
                // Both style items act on the workspace's selected menu, so they need one.
                menusMenu.DropDownItems[1].Enabled = menusMenu.DropDownItems[2].Enabled = WorkspaceView.SelectedMenu != null;
            };
            ToolStripMenuItem helpMenu = new ToolStripMenuItem("&Help");
            // Each item builds a fresh dialog that ShowSupportDialog shows modally and then
            // disposes.
            helpMenu.DropDownItems.Add("Support &request...", null, (s, e) => ShowSupportDialog(new Support.SupportRequest2.SupportForm()));
            helpMenu.DropDownItems.Add("Support &message...", null, (s, e) => ShowSupportDialog(new Support.SupportRequest.SupportMsg()));
            helpMenu.DropDownItems.Add("&Send support request...", null, (s, e) => ShowSupportDialog(new Support.SupportRequest.SupportRequestEditor()));
            helpMenu.DropDownItems.Add("Saved support re&quests...", null, (s, e) => ShowSupportDialog(new Support.SupportRequest2.SupportRequestsForm()));
            helpMenu.DropDownItems.Add("Support &videos...", null, (s, e) => ShowSupportDialog(new Support.SupportVideoForm()));
            helpMenu.DropDownItems.Add("Check for &update...", null, (s, e) => Support.UpdateForm.CheckForUpdate(this));
            mainMenu.Items.Add(fileMenu);
            mainMenu.Items.Add(editMenu);
            mainMenu.Items.Add(menusMenu);
            ToolStripMenuItem discMenu = new ToolStripMenuItem("&Disc");
            discMenu.DropDownItems.Add("&Finalize...", null, (s, e) => FinalizeProject());
            discMenu.DropDownItems.Add("&Burn...", null, (s, e) => BurnProject());
            // Finalize and Burn both need an open project.
            discMenu.DropDownOpening += (s, e) => discMenu.DropDownItems[0].Enabled = discMenu.DropDownItems[1].Enabled = ProjectManager.Current != null;
            mainMenu.Items.Add(discMenu);
            mainMenu.Items.Add(helpMenu);
            // The fill view is added before the menu strip, so docking places the strip at the top
            // and gives the view the space below it.
            Controls.Add(WorkspaceView);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            // These subscriptions are removed in Dispose; UndoController.Update reuses
            // OnProjectChanged, so undo and redo redraw the workspace with the project they hand
            // over.
            ProjectManager.ProjectLoaded += OnProjectLoaded;
            ProjectManager.ProjectChanged += OnProjectChanged;
            ProjectManager.ProjectClosed += OnProjectClosed;
            ProjectManager.AskMergeTracks += OnAskMergeTracks;
            UndoController.Update += OnProjectChanged;
        }

        public MenuStrip MainMenu => mainMenu;

        public WorkspaceView WorkspaceView { get; }

        /// <summary>Makes a new project of that name the open one.</summary>
        public void NewProject(string name) => ProjectManager.New(name);

        /// <summary>Opens the saved project of that name; tells the user when there is none.</summary>
        public void OpenProject(string name)
        {
            // A null result from Load counts as failure and is reported in an error box.
            if (ProjectManager.Load(name) == null)
                MessageBox.Show(this, "The project " + name + " could not be opened.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Saves the open project, under a new name unless name is null.</summary>
        public void SaveProject(string name)
        {
            // Without an open project nothing is saved and UndoController.Saved is not called.
            if (ProjectManager.Current == null)
                return;
            if (name == null)
                ProjectManager.Save();
            else
                ProjectManager.Save(name, true);
            // Called after either kind of save.
            UndoController.Saved();
        }

        /// <summary>
        /// Reads the files (ProjectManager.AddVideoTracks, which may replace a recording by a better
        /// copy) into the open project, leaving out those flagged as duplicates; the undo snapshot is
        /// taken before. Files that are no transport stream are named to the user.
        /// </summary>
        public void AddRecordings(string[] files)
        {
            // Nothing happens, and no undo snapshot is taken, without a project or without files.
            if (ProjectManager.Current == null || files == null || files.Length == 0)
                return;
            // The snapshot is taken before any change to the project, as in the other editing
            // commands here.
            UndoController.Snapshot();
            VideoTrackList tracks = ProjectManager.AddVideoTracks(files);
            List<string> unreadable = new List<string>();
            // An unscanned track is only reported; a scanned duplicate is dropped silently. For
            // example, three files with one unreadable and one duplicate add one track and list
            // one name.
            foreach (VideoTrack track in tracks)
                if (!track.Scanned)
                    unreadable.Add(track.FileName);
                else if (!track.IsDuplicate)
                    ProjectManager.Current.VideoTracks.Add(track);
            // Raised even when no track was added, so the workspace is redrawn every time.
            ProjectManager.RaiseProjectChanged(ProjectManager.Current);
            if (unreadable.Count > 0)
                MessageBox.Show(this, "These files could not be read as recordings:\n" + string.Join("\n", unreadable), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Builds the automatic main and chapter menus (LayoutManager) of the selected recording, else
        /// the first, on the default style's background, and adds them to the open project's menus.
        /// </summary>
        public DiskMenu BuildAutomaticMenus()
        {
            Project project = ProjectManager.Current;
            // Falls back to the project's first recording; with no selection and no project or no
            // recordings, nothing is built and null is returned.
            VideoTrack track = Context.Recording ?? (project?.VideoTracks.Count > 0 ? project.VideoTracks[0] : null);
            if (track == null)
                return null;
            UndoController.Snapshot();
            // At most 99 chapter positions; the count passed on below is raised to 1 when the list
            // is empty.
            List<double> chapters = LinkChapterConverter.CreateChapterListForTitle(track, 99);
            // The background is the default style's path with its extension changed, so a style
            // file x.style gives x.png beside it.
            DiskMenu menu = LayoutManager.CreateAutomaticChapterMenu(track.FileName, 4, 3, project.VideoTracks.IndexOf(track), 0, Math.Max(1, chapters.Count),
                Path.ChangeExtension(StyleManager.DefaultStyle, ".png"), 1, chapters);
            // Named after the track, or after its file name without extension when the track has
            // no name.
            menu.Name = track.Name ?? Path.GetFileNameWithoutExtension(track.FileName);
            project.GetDiskMenus().Add(menu);
            ProjectManager.RaiseProjectChanged(project);
            return menu;
        }

        /// <summary>Opens the finalize wizard (FinalizeVtForm) for the open project; its Back closes it.</summary>
        public void FinalizeProject()
        {
            using (FinalizeVtForm wizard = new FinalizeVtForm())
            {
                // The wizard's commands go through a new CommandManager; only Back is registered
                // here, bound to closing the wizard.
                wizard.Handler = new OBTARIX.Gui.CommandManagement.CommandManager();
                wizard.Handler.Add("Back", wizard.Close);
                wizard.ShowDialog(this);
            }
        }

        /// <summary>Opens the burn dialog (BurnForm) for the open project.</summary>
        public void BurnProject()
        {
            // The using block disposes the dialog once the modal call returns.
            using (BurnForm dialog = new BurnForm())
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Opens the teletext dialog (Teletext) on the teletext of the selected recording and makes
        /// the page chosen there its subtitle page.
        /// </summary>
        public void ChooseTeletextPage()
        {
            VideoTrack recording = Context.Recording;
            // Only the recording's first teletext track is used; without one the method returns
            // before any dialog is shown.
            TeletextTrack teletext = recording?.OtherTracks.OfType<TeletextTrack>().FirstOrDefault();
            if (teletext == null)
                return;
            using (Teletext dialog = new Teletext(recording, teletext))
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The snapshot and the change happen only after OK, so a cancelled dialog
                    // leaves project and undo history untouched.
                    UndoController.Snapshot();
                    teletext.SubtitlePage = dialog.Page;
                    ProjectManager.RaiseProjectChanged(ProjectManager.Current);
                }
        }

        /// <summary>Applies the style (StyleManager) to the menu selected in the workspace.</summary>
        public void ApplyStyle(string style)
        {
            // Without a selected menu nothing is snapshotted or changed.
            if (WorkspaceView.SelectedMenu == null)
                return;
            UndoController.Snapshot();
            StyleManager.ApplyToMenu(style, WorkspaceView.SelectedMenu);
            ProjectManager.RaiseProjectChanged(ProjectManager.Current);
        }

        private void WithStyle(Action<string> action)
        {
            // Starts in the default style's folder; the chosen file's full path is handed to
            // action.
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Apply style", Filter = "Menu styles (*.style)|*.style", InitialDirectory = Path.GetDirectoryName(StyleManager.DefaultStyle) })
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    action(dialog.FileName);
        }

        /// <summary>Asks for a project name with a file dialog in the projects folder and hands it on.</summary>
        private void WithName(string title, bool open, Action<string> action)
        {
            // The projects folder is created first so the dialog can start in it even before any
            // project exists.
            DiskManager.CreateDirectory(Paths.ProjectRoot);
            // Open gets an open dialog; New and Save as get a save dialog without overwrite
            // prompt, so an existing name is accepted without a question.
            using (FileDialog dialog = open ? (FileDialog)new OpenFileDialog() : new SaveFileDialog { OverwritePrompt = false })
            {
                dialog.Title = title;
                dialog.InitialDirectory = Paths.ProjectRoot;
                dialog.Filter = "Projects (*.prj)|*.prj";
                // Only the bare name is passed on: Holiday.prj in the projects folder becomes
                // Holiday.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    action(Path.GetFileNameWithoutExtension(dialog.FileName));
            }
        }

        private void ShowSupportDialog(Form dialog)
        {
            // Takes ownership of the dialog and disposes it after it closes.
            using (dialog)
                dialog.ShowDialog(this);
        }

        private void OnProjectLoaded(object sender, GenericEventArgs<Project> e)
        {
            // A freshly loaded project starts with an empty undo history.
            UndoController.Clear();
            WorkspaceView.ShowProject(e.Value);
        }

        private void OnProjectChanged(object sender, GenericEventArgs<Project> e) => WorkspaceView.ShowProject(e.Value);

        /// <summary>With the main window listening, importing recordings asks whether to filter their names; the window comes to the front for it.</summary>
        private void OnAskMergeTracks(object sender, GenericEventArgs<VideoTrackList> e) => Activate();

        private void OnProjectClosed(object sender, GenericEventArgs<Project> e)
        {
            // Closing clears the undo history and empties the workspace.
            UndoController.Clear();
            WorkspaceView.ShowProject(null);
        }

        protected override void Dispose(bool disposing)
        {
            // The static events would otherwise keep this window reachable and keep calling into
            // its disposed workspace view.
            ProjectManager.ProjectLoaded -= OnProjectLoaded;
            ProjectManager.ProjectChanged -= OnProjectChanged;
            ProjectManager.ProjectClosed -= OnProjectClosed;
            ProjectManager.AskMergeTracks -= OnAskMergeTracks;
            UndoController.Update -= OnProjectChanged;
            // Cleared only while the global still refers to this window, so a newer main window
            // stays registered.
            if (Globals.MainWindow == this)
                Globals.MainWindow = null;
            base.Dispose(disposing);
        }
    }
}
