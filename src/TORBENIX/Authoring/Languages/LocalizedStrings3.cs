/*
 * The burn dialog's texts (BurnForm), in English.
 */
namespace TORBENIX.Authoring.Languages
{
    /// <summary>
    /// Each text is an expression-bodied property that returns a fixed English literal, so every
    /// read gives the same string whatever the current culture; translating the dialog means
    /// changing these literals.
    /// </summary>
    public static class LocalizedStrings3
    {
        public static string BurnFormTitle => "Burn disc";
        public static string ShowBCReport => "Compatibility report";
        public static string ActionLabel => "Choose where the disc goes and press Start.";
        public static string GroupTitle => "Video";
        public static string GWriteToDisk => "Write to disc";
        public static string GSaveToIso => "Save as ISO image";
        public static string OpWriteToDisk => "Write the disc in the drive";
        public static string OpSaveIsoOnly => "Save the ISO image only";
        public static string ButtonStart => "Start";
        public static string ButtonNext => "Next";
        public static string ButtonCancel => "Cancel";
        public static string Error => "Error";
        public static string TextUnableToStartBurnProcess => "Unable to start: the project has no disc menu.";
        public static string EstimatedSize => "Estimated size";
        public static string MediaTime => "Time";
        public static string CalculatingTime => "Calculating the time left...";
        /// <summary>
        /// The trailing space lets a value appended straight after the label stay apart from it;
        /// Left ends at its colon, so anything joined to it needs its own separator.
        /// </summary>
        public static string TimeLeft => "Time left: ";
        public static string Left => "Left:";
        /// <summary>
        /// Hours, Min and Sec are bare unit suffixes with no spaces or punctuation.
        /// </summary>
        public static string Hours => "h";
        public static string Min => "min";
        public static string Sec => "s";
    }
}
