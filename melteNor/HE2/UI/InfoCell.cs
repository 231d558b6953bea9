using System.Drawing;
using System.Windows.Forms;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Элемент информации
    /// </summary>
    struct InfoCell
    {
        /// <summary>
        /// текст
        /// </summary>
        public string Text;
        /// <summary>
        /// размер (при создании инициализируется правильно)
        /// </summary>
        public SizeF Size;
    }

    /// <summary>
    /// Passes the row that changed.
    /// </summary>
    internal delegate void InfoRowChanged(InfoRow row);
}
