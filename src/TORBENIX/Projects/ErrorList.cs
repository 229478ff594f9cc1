/*
 * The stretches of a recording whose PES data is damaged.
 */
namespace TORBENIX.Projects
{
    public class ErrorList : BaseAreaList<ErrorArea, ErrorList>
    {
    }
}
