namespace TORBENIX.Support
{
    /// <summary>The update being downloaded (UpdateForm): its version, file name, state and progress.</summary>
    public static class UpdateInfo
    {
        public static string Version { get; set; } = "";

        public static string EntryName { get; set; } = "";

        public static ProgramState State { get; set; }

        public static long BytesTransferred { get; set; }

        public static long TotalBytes { get; set; }
    }
}
