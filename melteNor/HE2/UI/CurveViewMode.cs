using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Data = melteNor.HE2.Data;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Режим отображения кривых
    /// </summary>
    public enum CurveViewMode
    {
        /// <summary>
        /// No editing tool is active; the curves are only shown.
        /// </summary>
        Null,       // только просмотр кривых
        Selection,  // инструмент 'Выделения'
        Pen,        // инструмент 'Карандаш'(рисование)
        Shift,      // инструмент 'Сдвиг кривых'
        Zoom,       // инструмент 'Растяжение/сжатие'
    }

}
