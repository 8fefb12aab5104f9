// Stand-in for the host's scriptResultReturn enum, which QueueScript takes.
namespace LabTech.Scripting
{
    public enum scriptResultReturn
    {
        noResultNeeded
    }
}
