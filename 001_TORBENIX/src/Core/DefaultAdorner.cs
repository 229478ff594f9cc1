using TORBENIX.Projects;
using TORBENIX.Projects.DiskMenus;
using TORBENIX.Support;
namespace Core
{
    class DefaultAdorner : SelectionAdorner
    {

        public DefaultAdorner()
            : base()
        {
        }
    }
}
