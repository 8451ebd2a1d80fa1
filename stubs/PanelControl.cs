// Stand-in for the PanelControl package: GameViewScript imports its namespace and uses nothing of
// it, so one placeholder type lets the import resolve.
namespace PanelControl
{
    internal class Placeholder
    {
    }
}
