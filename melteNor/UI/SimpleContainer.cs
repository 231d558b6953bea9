/*
 * Panel holding at most one child, docked to fill it.
 */
using System.Windows.Forms;

namespace melteNor.UI
{
    public class SimpleContainer : Panel
    {
        public Control CurrentControl
        {
            get
            {
                if (Controls.Count == 1)
                    return Controls[0];
                return null;
            }
            set
            {
                // Replacing removes the old child without disposing it; null leaves the panel
                // empty.
                if (value == CurrentControl)
                    return;
                Controls.Clear();
                if (value == null)
                    return; 
                Controls.Add(value);
                value.Dock = System.Windows.Forms.DockStyle.Fill;
            }
        }
    }
}
