/*
 * One teletext page as DecodeTeletext found it in a recording: its number, the PTS of the PES
 * that carried its header and its rows of text.
 */
namespace TORBENIX.TS
{
    using TORBENIX.Basics;

    public class TeletextPage
    {
        public TeletextPage(int number, Timestamp pts)
        {
            Number = number;
            Pts = pts;
            for (int row = 0; row < Rows.Length; row++)
                Rows[row] = "";
        }

        /// <summary>The page number as shown, 100 to 899.</summary>
        public int Number { get; }

        /// <summary>The PTS at which the page appeared (not corrected for wraparounds).</summary>
        public Timestamp Pts { get; }

        /// <summary>Row 0 is the header's 32 characters, rows 1 to 25 the packets X/1 to X/25; "" where none came.</summary>
        public string[] Rows { get; } = new string[26];
    }
}
