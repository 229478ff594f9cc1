// Stand-in for ImgBurn.exe, the image and burning program that WriterInterfaceImgBurn runs, one run a call.
// It works on the stand-in drive of stubs/WriterNative: the folder $TORBENIX_DRIVE, whose format is at the
// top of stubs/WriterNative/Drive.cs (linked in, as is Types.cs). Images are built by Debian's genisoimage.
// Switches (MODE, SRC, DEST, VOLUMELABEL and LOG take the next argument as their value):
//   /MODE DEVICES                           prints the drives' names, one a line
//   /MODE DISCINFO /SRC <drive>             prints the medium as Key=Value lines: Medium, Rewritable, Blank,
//                                           CapacityMB, UsedMB, FreeMB (0 once the disc is closed)
//   /MODE ERASE /DEST <drive> [/FULL]       blanks the rewritable disc; /FULL overwrites its data first
//   /MODE BUILD /SRC <folder> /DEST <image> [/VOLUMELABEL <label>]
//                                           an image of the folder: DVD-Video when it holds VIDEO_TS, UDF
//                                           when it holds BDMV, else ISO 9660 with Joliet and Rock Ridge
//   /MODE WRITE /SRC <image> /DEST <drive>  writes the image to the blank disc and closes it
//   /LOG <file>                             writes the run as INI text: [ImgBurn] Mode, Source, Destination,
//                                           Result; [Disc] the drive and its disc afterwards
//   /START, /CLOSE                          accepted: the run starts at once and the program ends with it
// While it works it prints "Progress: <percent>%" lines, a failure as "Error: <reason>".
// Exit code: 0 done, 1 failed, 2 wrong switches.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace WriterNative
{
    static class ImgBurn
    {
        static readonly string[] valued = { "MODE", "SRC", "DEST", "VOLUMELABEL", "LOG" };

        static int Main(string[] args)
        {
            var a = new Dictionary<string, string>();
            for (var i = 0; i < args.Length; i++)
            {
                var name = args[i].TrimStart('/').ToUpperInvariant();
                if (!args[i].StartsWith("/")) return Exit(2, "unknown argument " + args[i]);
                a[name] = valued.Contains(name) && i + 1 < args.Length ? args[++i] : "";
            }
            string Arg(string name) => a.TryGetValue(name, out var v) ? v : null;
            var mode = (Arg("MODE") ?? "").ToUpperInvariant();
            var error = mode == "DEVICES" || mode == "BUILD" ? null : Ready(mode == "DISCINFO" ? Arg("SRC") : Arg("DEST"));
            try
            {
                if (error != null) return Exit(1, error);
                switch (mode)
                {
                    case "DEVICES":
                        Console.WriteLine(Drive.Open().Name);
                        return Exit(0, null);
                    case "DISCINFO":
                        var drive = Drive.Open();
                        var type = drive.Medium.Value;
                        var capacity = Drive.CapacityMB(type);
                        Console.WriteLine("Medium=" + Drive.TypeName(type) + "\nRewritable=" + (Drive.IsRewritable(type) ? 1 : 0) + "\nBlank=" + (drive.Blank ? 1 : 0)
                            + "\nCapacityMB=" + capacity + "\nUsedMB=" + drive.UsedMB + "\nFreeMB=" + (drive.Int("Finalized") == 1 ? 0 : capacity - drive.UsedMB));
                        return Exit(0, null);
                    case "ERASE":
                        error = Drive.IsRewritable(Drive.Open().Medium.Value) ? Watch(() => Erase(a.ContainsKey("FULL"))) : "the medium is not rewritable";
                        break;
                    case "BUILD":
                        error = Arg("SRC") == null || Arg("DEST") == null ? "BUILD needs /SRC and /DEST" : Watch(() => Build(Arg("SRC"), Arg("DEST"), Arg("VOLUMELABEL")));
                        break;
                    case "WRITE":
                        error = Watch(() => Drive.Open().Burn(Arg("SRC") ?? ""));
                        break;
                    default:
                        return Exit(2, "unknown /MODE " + mode);
                }
                return Exit(error == null ? 0 : 1, error);
            }
            finally
            {
                if (Arg("LOG") != null)
                    Log(Arg("LOG"), mode, Arg("SRC"), Arg("DEST"), error);
            }
        }

        static int Exit(int code, string error)
        {
            if (error != null) Console.WriteLine("Error: " + error);
            return code;
        }

        /// <summary>The named drive with a medium in it; else what is wrong.</summary>
        static string Ready(string name)
        {
            var drive = Drive.Open();
            if (name != drive.Name) return "no drive " + name + "; the drive is " + drive.Name;
            var e = drive.MediumReady();
            return e == avErr.avNoErr ? null : Drive.Reason(e);
        }

        /// <summary>Runs the work, printing the drive's progress meanwhile; null when it succeeded, else why not.</summary>
        static string Watch(Func<avErr> work)
        {
            Drive.Report(avOperation.avSTO_NotSpecified, 0);
            var e = avErr.avNoErr;
            var worker = new Thread(() => e = work());
            worker.Start();
            string shown = null;
            do
            {
                var drive = Drive.Open();
                var percent = ((int)double.Parse(drive["Progress"], CultureInfo.InvariantCulture)).ToString();
                if (drive["Operation"] != avOperation.avSTO_NotSpecified.ToString() && percent != shown)
                    Console.WriteLine("Progress: " + (shown = percent) + "%");
            } while (!worker.Join(100));
            return e == avErr.avNoErr ? null : Drive.Reason(e) ?? e.ToString();
        }

        static avErr Erase(bool full)
        {
            var drive = Drive.Open();
            if (full && !drive.Blank)
                using (var disc = File.OpenWrite(drive.DiscFile))
                {
                    var zeros = new byte[1 << 20];
                    for (long done = 0, length = disc.Length; done < length; done += zeros.Length)
                    {
                        disc.Write(zeros, 0, (int)Math.Min(zeros.Length, length - done));
                        Drive.Report(avOperation.avSTO_Erasing, 100.0 * done / length);
                    }
                }
            drive.Erase();
            return avErr.avNoErr;
        }

        static avErr Build(string source, string image, string label)
        {
            if (Drive.SourceFolder(false, source, out var folder) == avErr.avNoErr)
                return Drive.BuildImage(false, folder, label, image, avOperation.avSTO_ScanningFile);
            if (Drive.SourceFolder(true, source, out folder) == avErr.avNoErr)
                return Drive.BuildImage(true, folder, label, image, avOperation.avSTO_ScanningFile);
            if (!Directory.Exists(source)) return Drive.Fail(avErr.avFolderNotFound, "no folder " + source);
            var start = new ProcessStartInfo("genisoimage", "-quiet -input-charset utf-8 -J -R " + (label == null ? "" : "-V \"" + label + "\" ") + "-o \"" + image + "\" \"" + source + "\"") { UseShellExecute = false };
            using (var p = Process.Start(start))
            {
                p.WaitForExit();
                return p.ExitCode == 0 ? avErr.avNoErr : Drive.Fail(avErr.avAuthoringFailed, "genisoimage failed on " + source);
            }
        }

        static void Log(string file, string mode, string source, string destination, string error)
        {
            var drive = Drive.Open();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllText(file, "[ImgBurn]\nMode=" + mode + "\nSource=" + source + "\nDestination=" + destination + "\nResult=" + (error == null ? "Done" : "Failed: " + error)
                + "\n[Disc]\nDrive=" + drive.Name + "\nMedium=" + (drive.Medium == null ? "None" : Drive.TypeName(drive.Medium.Value)) + "\nBookType=" + drive["BookType"]
                + "\nSessions=" + drive["Sessions"] + "\nFinalized=" + drive["Finalized"] + "\nUsedMB=" + drive.UsedMB + "\n");
        }
    }
}
