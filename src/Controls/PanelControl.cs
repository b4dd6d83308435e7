/*
 * Adds nothing to Control; ScrollingPanelControl builds on it.
 */
namespace Controls
{
    public class PanelControl : Control
    {
    }
}
