/*
 * Keeps the single open project in a static field and drives its life cycle. New and Load replace
 * it and raise ProjectLoaded and then ProjectChanged, Close raises ProjectClosed and clears it,
 * and Save writes it as XML, retrying until it succeeds or the user aborts. Importing recordings
 * parses them, on threads when file names are given, and then flags and drops duplicates against
 * Current.VideoTracks. Track and sort methods read Current without a null check, so a project must
 * be open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DVR.Basics;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace TORBENIX.Projects
{
    public static class ProjectManager
    {
        /// <summary>
        /// Backing delegates for the custom event accessors below; each stays null until a handler
        /// is added, and the Raise methods check for that.
        /// </summary>
        private static EventHandler<GenericEventArgs<Project>> m_ProjectLoaded;
        private static EventHandler<GenericEventArgs<Project>> m_ProjectChanged;
        private static EventHandler<GenericEventArgs<Project>> m_ProjectClosed;
        private static EventHandler<GenericEventArgs<VideoTrackList>> m_AskMergeTracks;
        /// <summary>
        /// The project behind Current; it is null before New or Load, after Close, and after a
        /// failed Load.
        /// </summary>
        private static Project m_Project;

        #region Custom members

        public static Project Current
        {
            [DebuggerStepThrough]
            get { return m_Project; }
            // Assigning here raises no event; New and Load raise their events themselves after
            // setting the project.
            set
            {
                if (value == null)
                {
                    m_Project = null;
                    return;
                }

                m_Project = value;
            }
        }

        #endregion

        #region Project Functions

        [DebuggerStepThrough]
        public static void Close()
        {
            // The event fires before the field is cleared, so handlers still receive the outgoing
            // project, which is null when nothing was open.
            RaiseProjectClosed(m_Project);

            // Clear project
            m_Project = null;
        }

        [DebuggerStepThrough]
        public static Project New()
        {
            return New(null);
        }

        public static Project New(string name)
        {
            // The new project is built before Close runs, so ProjectClosed reports the old
            // project; a null name keeps the name the new Project starts with.
            Project prj = new Project();
            Close();
            
            if (name != null)
                prj.Name = name;

            Current = prj;

            ProjectManager.RaiseProjectLoaded(prj);
            ProjectManager.RaiseProjectChanged(prj);

            return prj;
        }

        [DebuggerStepThrough]
        public static void Save()
        {
            Save(null, true);
        }

        public static void Save(string name)
        {
            Save(name, true);
        }

        /// <summary>
        /// With a null name Save never renames, so changeName has no effect on this call.
        /// </summary>
        public static void SaveAuto()
        {
            Save(null, false);
        }

        public static void Save(string name, bool changeName)
        {
            string oldName = m_Project.Name, oldOutputDir = Settings.DVDAuthor.OutputDir;

            // Renames the project, and the output directory where its last part is the old name;
            // for example Out\Trip, with old name Trip and new name Trip2, becomes Out\Trip2.
            if (name != null)
            {
                m_Project.Name = name;
                if (Path.GetFileName(oldOutputDir) == oldName)
                    Settings.DVDAuthor.OutputDir = Path.Combine(Path.GetDirectoryName(oldOutputDir), name);
            }

            string xmlFile = Paths.GetProjectFile(m_Project.Name);
            string path    = Paths.ProjectPath;

            while (true)
            {
                // The directory is created again on every attempt, before the file is written.
                DiskManager.CreateDirectory(path);

                try
                {
                    // The change event and the refresh of the project list are inside the try, so
                    // an exception from a handler is also shown to the user and the whole save is
                    // repeated.
                    // Each recording's side files (.recml, .idxml) go with it, so Load can rebuild it.
                    foreach (VideoTrack track in m_Project.VideoTracks)
                        track.Save();
                    // So do the menus (each its folder under Menus), which Load reads back by MenuFiles.
                    foreach (DiskMenus.DiskMenu menu in m_Project.GetDiskMenus())
                        menu.Save();
                    XmlSerializer.SaveData(m_Project, xmlFile);

                    ProjectManager.RaiseProjectChanged(m_Project);

                    Globals.RefreshProjects();
                    Globals.SelectProjectName(m_Project.Name);

                    break;

                }
                catch (DVRException e)
                {
                    // Only Retry writes the file again, and any other answer (Abort, Ignore) ends the
                    // loop; for a DVRException the buttons come from the exception.
                    if (DialogResult.Retry != MessageBox.Show(DVRException.GetMessage(e), DVRException.GetCaption(ErrorTypes.Error), e.Buttons, MessageBoxIcon.Error))
                        break;
                }
                catch (Exception e)
                {
                    if (DialogResult.Retry != MessageBox.Show(e.Message, Languages.Translation.Strings.Error, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error))
                        break;
                }
            }

            // When saving under a new name without switching to it, the old name and output
            // directory are restored afterwards, so the file carries the new name while the open
            // project keeps the old one.
            if (!changeName && name != null)
            {
                m_Project.Name = oldName;
                Settings.DVDAuthor.OutputDir = oldOutputDir;
            }
        }

        public static bool CheckProjectExists(string name)
        {
            return File.Exists(Paths.GetProjectFile(name));
        }
        
        public static Project Load(string name)
        {
            return Load(name, false);
        }

        public static Project Load(string name, bool keepName)
        {
            // Closing first means that a missing file or a failed rebuild leaves Current null,
            // and null is returned; ProjectClosed tells the listeners of the project dropped.
            Close();

            string xmlFile = Paths.GetProjectFile(name);

            if (File.Exists(xmlFile))
            {
                Project temp = (Project)XmlSerializer.LoadData(xmlFile, typeof(Project), new Type[] { typeof(Track), 
                        typeof(AudioTrack), typeof(SubtitleTrack), typeof(OtherTrack), typeof(VideoTrack) });

                // Any exception from RebuildProject is shown in a plain message box, and the load
                // ends with null and no project open.
                try
                {
                    temp = temp.RebuildProject(false);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                    return null;
                }

                // Only the rebuilt project becomes current; the events follow, and the project is
                // then saved straight back under the name it was loaded by (with keepName the open
                // project keeps the name stored in its file), so every load also rewrites the file.
                m_Project = temp;

                ProjectManager.RaiseProjectLoaded(m_Project);
                ProjectManager.RaiseProjectChanged(m_Project);

                Save(name, !keepName);
            }

            return m_Project;
        }
        #endregion

        /// <summary>
        /// Asks the user for recordings and parses them one at a time on the calling thread; a
        /// cancelled dialog gives an empty list, and nothing is added to the project.
        /// </summary>
        public static VideoTrackList AddVideoTracks()
        {
            VideoTrackList tracks = new VideoTrackList();
            string[] fileNames = DocumentManager.ShowOpen(FileFormats.Recordings, true, true, false);

            if (fileNames == null)
                return tracks;

            for (int n = 0; n < fileNames.Length; n++)
                tracks.Add(new VideoTrack(fileNames[n]));

            foreach (VideoTrack track in tracks)
                track.ParseProperties();

            return tracks;
        }

        #region Track Management

        /// <summary>
        /// Unlike the dialog overload, a null array returns null rather than an empty list.
        /// </summary>
        public static VideoTrackList AddVideoTracks(string[] fileNames)
        {
            VideoTrackList newTracks  = new VideoTrackList();

            if (fileNames == null)
                return null;

            // The same file is allowed twice in the list; duplicates
            // are checked here and filtered out in the main window

            for(int n = 0; n < fileNames.Length; n++)
                newTracks.Add(new VideoTrack(fileNames[n]));

            #region Parallel Track Extraction

            // Gives each core one contiguous range of tracks, and the last thread also takes the
            // remainder. For example, 10 tracks on 4 cores give a segment of 2 and the ranges 0-1,
            // 2-3, 4-5 and 6-9. With 3 tracks on 4 cores the segment is 0, so only the last thread
            // parses, and it parses all three.
            Thread[] threads = new Thread[Globals.ComputerCores];
            int trackSegment = newTracks.Count / Globals.ComputerCores; 

            for (int n = 0; n < threads.Length; n++)
            {
                // Calculate from where we have to start
                int start = n * trackSegment;

                // Calculate till where we have to get tracks
                int to    = (n + 1) * trackSegment;

                // If this is the last segment, then we have
                // to get all tracks
                if (n + 1 == threads.Length)
                    to = newTracks.Count;

                // Create a thread to track parsing
                threads[n] = Utilities.GetThread(new ParameterizedThreadStart(delegate(object pars)
                {
                    // The start arrives as the thread argument, and to is declared inside the loop
                    // body, so each thread has its own bound; the ranges never overlap and each
                    // track is parsed by one thread only.
                    int startTrk = (int)pars;

                    for (int i = startTrk; i < to; i++)
                        newTracks[i].ParseProperties();
                }), ApartmentState.STA);

                // Start thread
                threads[n].Start(start);
            }

            // Joining every thread ensures all tracks are parsed before the checks below read play
            // lists, children and durations.
            for (int i = 0; i < threads.Length; i++)
                threads[i].Join();

            #endregion 

            // Check against the raised event if duplicates are accepted
            if (ProjectManager.RaiseAskMergeTracks(newTracks))
                if (MessageBox.Show(Globals.MainWindow,
                        "Do you want to Filter Recording Names (before merging Recordings)?", "Filter Recording Names?",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    // Reached only when some handler is attached to AskMergeTracks, because
                    // RaiseAskMergeTracks returns true on that alone, and when the user answers
                    // Yes; No is the default button.
                    FilterRecordings(newTracks);
                }

            VideoTrackList oldRecordings = Current.VideoTracks;

            #region Detect Duplicates

            // A new track is flagged when an existing recording has the same number of play lists
            // and no pair at the same position differs under !=; order matters, so A,B does not
            // match B,A. The flag is only set here, never cleared.
            foreach (VideoTrack newTrack in newTracks)
            {
                // Check both current project recordings to detect if
                // the recording we are putting already exists
                foreach (VideoTrack track in oldRecordings)
                {
                    if(newTrack.FileSegments.Count != track.FileSegments.Count)
                        continue;

                    bool samePlayLists = true;

                    for (int n = 0; n < track.FileSegments.Count; n++)
                        if (track.FileSegments[n] != newTrack.FileSegments[n])
                        {
                            samePlayLists = false;
                            break;
                        }

                    if (samePlayLists)
                        newTrack.IsDuplicate = true;
                }
            }
            #endregion

            // If recording is already present, we delete it
            // and use if we have more PlayLists
            foreach (VideoTrack newTrack in newTracks.ToArray())
            {
                // The outer loop walks a copy from ToArray, so removing from newTracks inside it
                // is allowed. For a pair that AreSame, a new track without children is dropped
                // unless it has a duration longer than the existing one.
                foreach (VideoTrack track in Current.VideoTracks)
                {
                    if (VideoTrack.AreSame(newTrack, track))
                    {
                        if ((newTrack.ChapterList.Count <= 0) &&
                            ((newTrack.Duration == null) || // Classic doesn't have duration
                             (newTrack.Duration <=  track.Duration)))
                        {
                            newTracks.Remove(newTrack);
                            break; // current is better -> delete new
                        }
                        // if both have the same number of chapters
                        // choose the recording with the longer
                        // duration (e.g. because Chapters was
                        // used when parsing the playlist file)
                        if ((newTrack.ChapterList.Count == track.ChapterList.Count) &&
                            (newTrack.Duration != null) && // Classic doesn't have duration
                            (newTrack.Duration > track.Duration))
                        {
                            // For example, 3 chapters at 45 minutes against 3 at 30 removes the
                            // existing recording and keeps the new one, and the break stops
                            // enumerating the list that just changed. With 2 children against 3
                            // neither rule applies, and both are kept.
                            Current.VideoTracks.Remove(track);
                            break;
                        }
                    }
                }
            }

            // ProjectChanged is raised once for the whole import; the returned tracks are not
            // added to Current.VideoTracks here.
            ProjectManager.RaiseProjectChanged(Current);

            return newTracks;
        }

        /// <summary>
        /// Copies the project's chapter navigation and audio options into both the Include and the
        /// Set flags, without adding the track to the project.
        /// </summary>
        public static VideoTrack CreateVideoTrack(string filename)
        {
            VideoTrack track = new VideoTrack(filename);
            track.IncludeMc  = track.SetMc  = Current.Settings.OptionChapterNavigation;
            track.IncludeAc3 = track.SetAc3 = Current.Settings.OptionAudio;

            return track;
        }

        /// <summary>
        /// Adds to the open project without raising ProjectChanged, unlike DeleteVideoTrack.
        /// </summary>
        public static VideoTrack AddVideoTrack(string filename)
        {
            VideoTrack track = CreateVideoTrack(filename);
            Current.VideoTracks.Add(track);

            return track;
        }

        public static void DeleteVideoTrack(VideoTrack track)
        {
            Current.VideoTracks.Remove(track);
            ProjectManager.RaiseProjectChanged(Current);
        }

        #endregion

        /// <summary>
        /// Moves track1 to the place of track2 in the open project's recordings.
        /// </summary>
        public static void ReorderTracks(VideoTrack track1, VideoTrack track2)
        {
            int index = Current.VideoTracks.IndexOf(track2);
            if (index >= 0 && Current.VideoTracks.Remove(track1))
                Current.VideoTracks.Insert(index, track1);
            ProjectManager.RaiseProjectChanged(Current);
        }

        #region Sorting

        #region Sort

        /// <summary>
        /// The order comes from the profile's SortField. Mapping uses the tracks' own comparison,
        /// and Name, PlaylistNumber and DateTime go to SortBy with the profile's SortOrder. Any
        /// other field sorts by FileName ascending with String.CompareTo and ignores SortOrder.
        /// </summary>
        public static void SortRecordings(VideoTrackList tracks)
        {
            switch (Context.Current.Profile.OutputProfile.SortField)
            {
                default:
                    tracks.Sort(delegate(VideoTrack track1, VideoTrack track2)
                    {
                        return track1.FileName.CompareTo(track2.FileName);
                    });
                    break;

                case RecordingOutputFields.Mapping:
                    tracks.Sort();
                    break;

                case RecordingOutputFields.Name:
                case RecordingOutputFields.PlaylistNumber:
                case RecordingOutputFields.DateTime:
                    tracks.SortBy(Context.Current.Profile.OutputProfile.SortField,
                        Context.Current.Profile.OutputProfile.SortOrder, Context.Current);
                    break;
            }

        }
        #endregion

        #region Filter

        /// <summary>
        /// Filters the names of the recordings in a <see cref="VideoTrackList"/>.
        /// </summary>
        /// <param name="tracks">The <see cref="VideoTrackList"/> to filter.</param>
        public static void FilterRecordings(VideoTrackList tracks)
        {
            foreach (VideoTrack track in tracks)
                track.FilterName();
        }

        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Gives "none" when no project is open and "no_projects" when its Project property is
        /// null; otherwise it gives the project name.
        /// </summary>
        public static string SupportRequestProjectName
        {
            get
            {
                if (Context.Current == null)
                    return "none";

                if (Context.Current == null)
                    return "no_projects";

                return Context.Current.Name;
            }
        }
        #endregion

        #region Events

        #region ProjectLoaded
        /// <summary>
        /// EventHandler invoked when the Project is loaded.
        /// </summary>
        public static event EventHandler<GenericEventArgs<Project>> ProjectLoaded
        {
            add { m_ProjectLoaded = (EventHandler<GenericEventArgs<Project>>)Delegate.Combine(m_ProjectLoaded, value); }
            remove { m_ProjectLoaded = (EventHandler<GenericEventArgs<Project>>)Delegate.Remove(m_ProjectLoaded, value); }
        }

        /// <summary>
        /// Raises the <see cref="ProjectLoaded"/> event.
        /// </summary>
        /// <param name="project">The <see cref="Project"/> to provide to <see cref="GenericEventArgs&lt;Project&gt;"/>.</param>
        [DebuggerStepThrough]
        public static void RaiseProjectLoaded(Project project)
        {
            // Handlers run synchronously, in the order they were added, with a null sender; an
            // exception from one skips the rest and reaches the caller.
            if (m_ProjectLoaded != null)
                m_ProjectLoaded(null, new GenericEventArgs<Project>(project));
        }
        #endregion

        #region ProjectChanged

        /// <summary>
        /// EventHandler invoked when the Project has changed.
        /// </summary>
        public static event EventHandler<GenericEventArgs<Project>> ProjectChanged
        {
            add { m_ProjectChanged = (EventHandler<GenericEventArgs<Project>>)Delegate.Combine(m_ProjectChanged, value); }
            remove { m_ProjectChanged = (EventHandler<GenericEventArgs<Project>>)Delegate.Remove(m_ProjectChanged, value); }
        }

        /// <summary>
        /// Raises the <see cref="ProjectChanged"/> event.
        /// </summary>
        /// <param name="project">The <see cref="Project"/> to provide to <see cref="GenericEventArgs&lt;Project&gt;"/>.</param>
        [DebuggerStepThrough]
        public static void RaiseProjectChanged(Project project)
        {
            if (m_ProjectChanged != null)
                m_ProjectChanged(null, new GenericEventArgs<Project>(project));
        }
        #endregion

        #region ProjectClosed

        /// <summary>
        /// EventHandler invoked when the Project is closed.
        /// </summary>
        public static event EventHandler<GenericEventArgs<Project>> ProjectClosed
        {
            add { m_ProjectClosed = (EventHandler<GenericEventArgs<Project>>)Delegate.Combine(m_ProjectClosed, value); }
            remove { m_ProjectClosed = (EventHandler<GenericEventArgs<Project>>)Delegate.Remove(m_ProjectClosed, value); }
        }

        /// <summary>
        /// Raises the <see cref="ProjectClosed"/> event.
        /// </summary>
        /// <param name="project">The <see cref="Project"/> to provide to <see cref="GenericEventArgs&lt;Project&gt;"/>.</param>
        [DebuggerStepThrough]
        public static void RaiseProjectClosed(Project project)
        {
            if (m_ProjectClosed != null)
                m_ProjectClosed(null, new GenericEventArgs<Project>(project));
        }
        #endregion

        #region AskMergeTracks

        /// <summary>
        /// EventHandler invoked when a new list of recordings are added
        /// to the project and there are duplicates.
        /// </summary>
        public static event EventHandler<GenericEventArgs<VideoTrackList>> AskMergeTracks
        {
            add { m_AskMergeTracks = (EventHandler<GenericEventArgs<VideoTrackList>>)Delegate.Combine(m_AskMergeTracks, value); }
            remove { m_AskMergeTracks = (EventHandler<GenericEventArgs<VideoTrackList>>)Delegate.Remove(m_AskMergeTracks, value); }
        }

        /// <summary>
        /// Raises the <see cref="AskMergeTracks"/> event.
        /// </summary>
        /// <param name="tracks">The <see cref="VideoTrackList"/> to provide to <see cref="GenericEventArgs&lt;VideoTrackList&gt;"/>.</param>
        /// <returns>True if duplicates are accepted and to ask the user.</returns>
        [DebuggerStepThrough]
        public static bool RaiseAskMergeTracks(VideoTrackList tracks)
        {
            // The result depends only on whether a handler is attached, not on anything a handler
            // does with the list.
            if (m_AskMergeTracks == null)
                return false;

            m_AskMergeTracks(null, new GenericEventArgs<VideoTrackList>(tracks));
            return true;
        }
        #endregion

        #endregion
    }
}
