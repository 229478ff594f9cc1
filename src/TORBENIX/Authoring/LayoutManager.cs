/*
 * Builds DiskMenu layouts for the current project. It makes a main menu from a page configured at
 * four label levels, chapter menus split over several pages with thumbnails and links, an empty
 * template, and layouts saved to or reloaded from a per-menu folder under BaseFolder\Menus.
 * Layouts are written as XML with DiskMenu.Write and registered through
 * ProjectManager.Current.AppendProjectMenu, so ProjectManager.Current must be set before any call.
 * CreateAutomaticChapterMenu uses CreateAutomaticMainMenu for its first page and CreateEmptyMenu
 * when only one chapter is allowed. Background videos and thumbnails come from the VideoManager
 * and ConvertAuthoringWare helpers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using DVR.Conversion;

using TORBENIX.Projects.DiskMenus;
using TORBENIX.Projects;
using DVR.Basics;
using TORBENIX.Projects.DiskConfiguration;

namespace TORBENIX.Authoring
{
    public class LayoutManager
    {
        public static int maxTracksPerMenu = 100;

        /// <summary>
        /// Creates a new main menu
        /// </summary>
        /// <param name="name">Name of the menu</param>
        /// <param name="mainMenuIdx">Base index for the menu</param>
        /// <param name="projectMenuCount">Base count for the menu</param>
        /// <returns>A main menu with default layout for main menu</returns>
        public static DiskMenu CreateAutomaticMainMenu(string name, int mainMenuIdx, int projectMenuCount)
        {
            // Settings are loaded from BaseFolder\Name.xml. Any entry in BestFitTracks aborts with
            // an exception before a menu is built.
            ProgramSetting config = ProgramSetting.Loadfrom(ProjectManager.Current.BaseFolder + "\\" + ProjectManager.Current.Name + ".xml");
                
            if (config.CurrentUsage.BestFitTracks.Length > 0)
            {
                throw new Exception("Sorry tracks not fit!");
            }
            DiskConfig conf = new DiskConfig(config);
            DiskMenu diskMenu = DiskMenu.Create();
            MenuTrack curTrack;
            int LabelLevel = 3;
            // The same page at mainMenuIdx is reconfigured on each pass, levels 0 to 3. The
            // returned page therefore carries the last pass's settings, with Preview on.
            for (int i = 0; i <= LabelLevel; i++)
            {
                // 0 - No Menu
                // 1 - Small Menu
                // 2 - Large Menu
                // 3 - Only buttons
                #region New Menu
                if (diskMenu.MenuList.Count <= mainMenuIdx) diskMenu.MenuList.Insert(mainMenuIdx, new MenuTrack(mainMenuIdx, 0, conf));
                // The page is only added when the list is shorter than mainMenuIdx; later passes
                // reuse it.
                curTrack = diskMenu.MenuList[mainMenuIdx];
                curTrack.LabelLevel = i;

                // Create Tracks for different LabelLevels of the menus
                if (i == 0)     { curTrack.LabelLevelTracks = 0; curTrack.TracksPerMenu = 0; }
                // Levels 1 to 3 all get an 8-track 4 by 2 grid; level 0 has no tracks.
                if (i == 1)     { curTrack.LabelLevelTracks = 0; curTrack.TracksPerMenu = 8; curTrack.SetTracksSmall(4, 2); }
                if (i == 2)     { curTrack.LabelLevelTracks = 0; curTrack.TracksPerMenu = 8; curTrack.SetTracksSmall(4, 2); }
                if (i == LabelLevel)     { curTrack.LabelLevelTracks = 0; curTrack.TracksPerMenu = 8; curTrack.SetTracksSmall(4, 2); }

                System.Drawing.Rectangle recThumb;
                System.Drawing.Rectangle recLabel;



                // SetTracksSmall does not create Thumbnail and Label rectangles
                if (i == 1)
                {
                    // The level-2 branch differs only in its fourth argument, 0.7 instead of 0.6.
                    curTrack.SetTracksLargeThumbsLbl(0.3, 0.3, 0.03, 0.6, conf);
                    curTrack.SetTracksLargeThumbs(0.3, 0.3, 0.03, conf);
                }
                if (i == 2)
                {
                    curTrack.SetTracksLargeThumbsLbl(0.3, 0.3, 0.03, 0.7, conf);
                    curTrack.SetTracksLargeThumbs(0.3, 0.3, 0.03, conf);
                }
                if (i == LabelLevel)
                {
                    curTrack.SetTracksLargeThumbsLbl(0.3, 0.3, 0.03, 0.6, conf);
                    curTrack.SetTracksLargeThumbs(0.3, 0.3, 0.03, conf);
                }

                // Create and modify preview and label rectangles
                for (int j = 0; j < curTrack.TrackList.Count; j++)
                {
                    // Previews for tracks
                    recThumb = curTrack.TrackList[j].Bounds;
                    // Thumbnail coordinates are pixels of the disc frame; the previews are moved and
                    // sized by fractions of conf.Width and Height.
                    curTrack.TrackList[j].PrevPortraitTrack = new DiskTrack(j, new Rectangle(recThumb.X + (int)(0.1 * conf.Width), recThumb.Y - (int)(0.15 * conf.Height), (int)(0.4 * conf.Width), (int)(0.4 * conf.Height)), curTrack.TrackList[j].TrackType);
                    // For a 720 by 576 frame, for example, the portrait preview sits at X+72, Y-86
                    // with a size of 288x230, and the normal preview at X-144, Y-86 with a size of
                    // 432x345.
                    curTrack.TrackList[j].PrevNormalTrack = new DiskTrack(j, new Rectangle(recThumb.X - (int)(0.2 * conf.Width), recThumb.Y - (int)(0.15 * conf.Height), (int)(0.6 * conf.Width), (int)(0.6 * conf.Height)), curTrack.TrackList[j].TrackType);

                    // Labels for tracks
                    recLabel = curTrack.TrackList[j].TrackLabel;
                    // The label track is indented by 5% of the label width, is 95% as wide and is
                    // 5% of the frame height tall.
                    curTrack.TrackList[j].DldMenuTrack = new DiskTrack(0, new Rectangle(recLabel.X + (int)(recLabel.Width * 0.05), recLabel.Y, (int)(0.95 * recLabel.Width), (int)(0.05 * conf.Height)), DvrTrackType.Dld);
                }

                // These two fixed label tracks are added on every pass of the outer loop; the next
                // pass's SetTracksSmall starts the page again, so two of them remain.
                diskMenu.MenuList[mainMenuIdx].TrackList.Add(new DiskTrack(0, new Rectangle((int)(0.05f * conf.Width), (int)(0.2f * conf.Height), (int)(0.45f * conf.Width), (int)(0.05f * conf.Height)), DvrTrackType.Dld));
                diskMenu.MenuList[mainMenuIdx].TrackList.Add(new DiskTrack(0, new Rectangle((int)(0.1f * conf.Width), (int)(0.05f * conf.Height), (int)(0.8f * conf.Width), (int)(0.1f * conf.Height)), DvrTrackType.Dld));
                // Only level 0 has no preview.
                if (i >= 1) curTrack.Preview = true;
                #endregion
            }
            return diskMenu;
        }

        /// <summary>
        /// Creates a new menu with chapters
        /// </summary>
        /// <param name="name">Name of the menu</param>
        /// <param name="chaptersX">How many horizontal chapters</param>
        /// <param name="chaptersY">How many vertical chapters</param>
        /// <param name="trackId"></param>
        /// <param name="chapterStartId">Number of frames to move in </param>
        /// <param name="maxChapterCount">If this is 1 an empty menu is created</param>
        /// <param name="imgPath">Path for the image of the menu</param>
        /// <param name="lblMode">0 = no captions, 1 = captions</param>
        /// <param name="chapterTimestamps"></param>
        /// <returns></returns>
        public static DiskMenu CreateAutomaticChapterMenu(string name, int chaptersX, int chaptersY, int trackId, int chapterStartId, 
            int maxChapterCount, string imgPath, int lblMode,List<Double> chapterTimestamps)
        {            
			// With a limit of one chapter, the empty template is returned and nothing is written
			// to disk.
			if (maxChapterCount == 1)
            {
                return CreateEmptyMenu(name);
            }

            // lblMode 0 selects label level 3 and 1 selects level 1; any other value keeps the
            // layout's default.
            DiskMenu tmpMenu = DiskMenu.Create().SetLayout(chaptersX, chaptersY, LayoutType.Chapters);
            if (lblMode == 0) tmpMenu = tmpMenu.SetLabelLevel(3);
            else if (lblMode == 1) tmpMenu = tmpMenu.SetLabelLevel(1);
            int origChapCount = chaptersX * chaptersY;

            Image[] temp_tracks = new Image[origChapCount];

            // Two slots per page are reserved for buttons when the grid holds more than the limit.
            // For example, a 4 by 3 grid with a limit of 6 gives 12 - 2 = 10 chapters per page.
            int chapter_per_menu=origChapCount-(origChapCount>maxChapterCount?2:0);

            // Frames per second, truncated; a chapter's start frame is its index times this.
            int jump_factor = (int)ProjectManager.Current.GlobalFps;

            DiskMenu diskMenu = null;

            // Passes run from 0 to origChapCount / maxChapterCount inclusive. For example, 12 and
            // 6 give passes 0, 1 and 2, while a limit above 12 gives only pass 0.
            for (int i = 0; i <= origChapCount / maxChapterCount; i++)
            {
                int startId = i * chapter_per_menu;
                // 'A' plus the reserved slot count, so 'C' for a split menu and 'A' otherwise; it
                // is the same on every pass.
                char csLetter = (char)(65 + (chaptersX * chaptersY) - chapter_per_menu);

                if (i > 0 && (csLetter < 'A' || csLetter > 'Z' + 1))
                    break;

                string tmenu_title = name;
                if (origChapCount > maxChapterCount)
                {
                    // Each "." in the name gets the letter and page number before it; for example,
                    // "Film.Menu" on pass 1 becomes "FilmC2.Menu".
                    tmenu_title = tmenu_title.Replace(".", "" + csLetter + (i + 1) + '.');
                    // Generate subtitle for track
                    string subtitle = "Chapter starts from: ";
                    // Timestamps are indexed in steps of chapter_per_menu. When the list is
                    // too short, the text says -1 instead of throwing.
                    if (chapterTimestamps.Count>chapter_per_menu*i)
                    {
                        subtitle += chapterTimestamps[chapter_per_menu * i];
                    }
                    else
                    {
                        subtitle += "-1 Error getting timestamps";
                    }

                    if (chapterTimestamps.Count > chapter_per_menu * (i + 1))
                    {
                        // With 10 per page, pass 0 reads its start from index 0 and its end from
                        // index 9, which needs at least 11 entries.
                        subtitle += "\n and ends to: " + chapterTimestamps[(chapter_per_menu * (i + 1))-1];
                    }
                    else
                    {
                        subtitle += "\n and ends to: -1 Error getting timestamps";
                    }

                    // The subtitle is set on the shared template, so each clone carries its own
                    // page's text.
                    tmpMenu.Name = subtitle;
                }

                // Each page is a clone, so changing its tracks leaves the template as it was.
                DiskMenu cur = tmpMenu.Clone();
                cur.ChangeTrackThumbnailImage(imgPath);

                Rectangle recThumb;
                Rectangle recLabel;

                // Pass 0 caches a resized thumbnail per slot in temp_tracks, which later passes
                // rescale instead of reading imgPath again.
                if (i == 0)
                {
                    for (int j = 2; j < origChapCount; j++)
                    {
                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        temp_tracks[j - 2] = ResolutionChanger.CreateResizedImage(imgPath, recThumb.Size);
                        cur.MenuList[0].TrackList[j]=cur.MenuList[0].TrackList[j].ChangeTrackThumbnailImage(new Bitmap(MpgCreator.GetMenuBackground(), recThumb.Size));                        
                    }
                    for (int j = origChapCount - 2; j < origChapCount; j++)
                    {

                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        recLabel = cur.MenuList[0].TrackList[j].TrackLabel;
                        // The button sits 10% in from the left and 75% down the slot, 80% wide and
                        // half its height. For example, a 200x100 slot at (50,40) gives
                        // (70,115,160,50).
                        cur.MenuList[0].TrackList[j] = new DiskTrack(trackId, new Rectangle(recThumb.X + (int)(0.1f * recThumb.Width),
                                                                recThumb.Y + (int)(0.75f * recThumb.Height), (int)(0.8f * recThumb.Width), (int)(0.5f * recThumb.Height)),
                                                                                DvrTrackType.First, 0, 0);
                        cur.MenuList[0].TrackList[j].DldMenuTrack = new DiskTrack(trackId, recLabel, DvrTrackType.Dld);
                        // Each button takes the next trackId, so ids keep rising across all pages.
                        trackId++;

                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        recLabel = cur.MenuList[0].TrackList[j].TrackLabel;
                        temp_tracks[j] = ResolutionChanger.CreateResizedImage(imgPath, recThumb.Size);
                        cur.MenuList[0].TrackList[j] = cur.MenuList[0].TrackList[j].ChangeTrackThumbnailImage(ResolutionChanger.CreateResizedImage(imgPath, recThumb.Size));
                    }
                }
                else
                {
                    // Later pages reuse pass 0's cached images, resized to each slot's bounds.
                    for (int j = 2; j < origChapCount; j++)
                    {
                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        cur.MenuList[0].TrackList[j] = cur.MenuList[0].TrackList[j].ChangeTrackThumbnailImage(new Bitmap(temp_tracks[j - 2], recThumb.Size));
                    }
                    for (int j = origChapCount - 2; j < origChapCount; j++)
                    {
                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        recLabel = cur.MenuList[0].TrackList[j].TrackLabel;

                        // For example, pass 1 with 10 per page, slot 10 and 25 fps starts at (10 +
                        // 8) * 25 = frame 450.
                        cur.MenuList[0].TrackList[j] = new DiskTrack(trackId, new Rectangle(recThumb.X + (int)(0.1f * recThumb.Width),
                                                                                            recThumb.Y + (int)(0.75f * recThumb.Height), (int)(0.8f * recThumb.Width), (int)(0.5f * recThumb.Height)),
                                                                                            DvrTrackType.First, (i * chapter_per_menu + (j - 2)) * jump_factor, 0);
                        cur.MenuList[0].TrackList[j].DldMenuTrack = new DiskTrack(trackId, recLabel, DvrTrackType.Dld);
                        trackId++;

                        recThumb = cur.MenuList[0].TrackList[j].Bounds;
                        cur.MenuList[0].TrackList[j] = cur.MenuList[0].TrackList[j].ChangeTrackThumbnailImage(new Bitmap(temp_tracks[j], recThumb.Size));
                    }
                }

                // If more progressive chapters: create large next track button and connect it to the next view
                if (origChapCount > maxChapterCount && i + 1 < origChapCount / maxChapterCount)
                    cur.MenuList[0].TrackList[chaptersX * chaptersY - 1] = cur.MenuList[0].TrackList[chaptersX * chaptersY - 1].AddDldView(startId + 1);

                // Each page has its own folder, named after its title and created if missing.
                string menu_relpath = "Menus\\" + tmenu_title + "\\";
                string menu_path = ProjectManager.Current.BaseFolder + "\\" + menu_relpath;
                if (!Directory.Exists(menu_path))
                    Directory.CreateDirectory(menu_path);

                if (i == 0)
                {
                    // Pass 0's result becomes the main menu built by CreateAutomaticMainMenu, and
                    // its own page is not inserted.
                    diskMenu = LayoutManager.CreateAutomaticMainMenu(name, 0, 1);
                }

                if (i >= 1)
                {
                    // Later pages get a background video rendered into their folder and are
                    // inserted at position i.
                    cur.MenuList[0].VideoFile = ProjectManager.Current.BaseFolder + "\\" + menu_relpath + tmenu_title + ".mpg";
                    VideoManager.CreateTempMenuBackgroundMove2W(chaptersX, chaptersY, imgPath, menu_path + tmenu_title + ".mpg", chapterStartId,
                                                                maxChapterCount - 1, cur.MenuList[0].TrackList.ToArray());
                    diskMenu.MenuList.Insert(i, cur.MenuList[0]);
                }
                if (0 < i && i<=origChapCount/maxChapterCount)
                {
                    // The main menu's track i-1 is linked to this page's view, so there is one
                    // main-menu entry per later page.
                    diskMenu.MenuList[0].TrackList[i - 1] = diskMenu.MenuList[0].TrackList[i - 1].AddDldView(startId + 1);
                }

                // The layout is saved and registered on every pass when the menu is split, and
                // otherwise only on passes after 0.
                if ((origChapCount <= maxChapterCount && i >= 1) || origChapCount > maxChapterCount)
                {
                    string layout_xml = menu_path + ProjectConstants.ProjectMenuXml;
                    using (Stream st = new FileStream(layout_xml, FileMode.Create))
                    {
                        cur.Write(st);
                    }
                    ProjectManager.Current.AppendProjectMenu(new ProjectMenu(menu_relpath + name, true, layout_xml));
                }
            }
            return diskMenu;
        }

        /// <summary>
        /// A 4 by 4 chapter grid at label level 3, marked as a template. Its thumbnails come from
        /// an empty path, and nothing is written to disk.
        /// </summary>
        public static DiskMenu CreateEmptyMenu(string name)
        {
            DiskMenu tmpMenu = DiskMenu.Create().SetLayout(4, 4, LayoutType.Chapters);
            tmpMenu = tmpMenu.SetLabelLevel(3);
            tmpMenu.MenuList[0].Description = "empty menu template";
            tmpMenu.ChangeTrackThumbnailImageFromOk("");
            return tmpMenu;
        }

        /// <summary>
        /// The layout is written to BaseFolder\Menus\Name\ under the menu's own Name, with the
        /// folder created if missing, and registered with the project.
        /// </summary>
        public static void SaveMenuLayout(DiskMenu diskMenu)
        {
            string menu_name = diskMenu.Name;

            string menu_relpath = "Menus\\" + menu_name + "\\";
            string menu_path = ProjectManager.Current.BaseFolder + "\\\\" + menu_relpath;

            if (!Directory.Exists(menu_path))
                Directory.CreateDirectory(menu_path);

            string layout_xml = menu_path + ProjectConstants.ProjectMenuXml;
            using (Stream st = new FileStream(menu_path + ProjectConstants.ProjectMenuXml, FileMode.Create))
            {
                diskMenu.Write(st);
            }
            ProjectManager.Current.AppendProjectMenu(new ProjectMenu(menu_relpath + menu_name, true, menu_path + ProjectConstants.ProjectMenuXml));
        }

        /// <summary>
        /// The menu argument is replaced by the layout read from that menu's folder, so the file
        /// must already exist. The background is rendered as .mpg for DVD-5 and .vob otherwise. The
        /// thumbnails built from it are then applied to the menu, which is returned.
        /// </summary>
        public static DiskMenu SetLayoutToMenu(DiskMenu menu, string name)
        {
            string menu_relpath = "Menus\\" + name + "\\";
            string menu_path = ProjectManager.Current.BaseFolder + "\\" + menu_relpath;
            string layout_xml = menu_path + ProjectConstants.ProjectMenuXml;

            using (Stream st = new FileStream(layout_xml, FileMode.Open))
            {
                menu = DiskMenu.Read(st);
            }

            int projectMenuCount = ProjectManager.Current.ProjectMenus.Count;
            string filename = (menu.Settings.DiskType == Gui.DiskTypes.Dvd5) ? menu_path + name + ".mpg" : menu_path + name + ".vob";
            VideoManager.CreateTempMenuBackground2W(menu.Settings.ChaptersX, menu.Settings.ChaptersY, menu.BackgroundImage, filename);
            string textAppend = ConvertAuthoringWare.BuildDvdMenuVobThumbnails2(projectMenuCount, menu.MenuList[0].TracksPerMenu, filename);

            menu.ChangeTrackThumbnailImage(textAppend);
            return menu;
        }
    }
} // End of namespace
