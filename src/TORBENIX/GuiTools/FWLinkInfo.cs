namespace TORBENIX.GuiTools
{
    /// <summary>Files the editor's help links lead to.</summary>
    public class FWLinkInfo
    {
        /// <summary>The system information file of the support request.</summary>
        public string SupportInfoFile { get; set; }
    }
}
