/*
 * Declares ABoxSettings with an empty constructor; ABox reads its Default.ABoxUsing.
 */
namespace XNetABox.Instance.UI.ABox
{
    internal sealed partial class ABoxSettings {
        public ABoxSettings() {
        }
    }
}
