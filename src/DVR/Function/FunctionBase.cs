/*
 * A piece of work that runs for a while, such as an authoring step (AuthoringManager.CurrentFunction):
 * its name and how far it has come.
 */
namespace DVR.Function
{
    public class FunctionBase
    {
        public FunctionBase(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>Percent done (0 to 100), set by the work as it goes, from any thread.</summary>
        public int Progress { get; set; }
    }
}
