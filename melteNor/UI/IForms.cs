/*
 * Shared scale orientation enum and the contract an options page implements.
 */
using System.Windows.Forms;
using System.Drawing;

namespace melteNor.UI
{
    public enum ScaleOrientation { Horizontal, Vertical }

    public interface IOptionsPanel
    {
        Image GetIcon();
        void Apply();
    }
}
