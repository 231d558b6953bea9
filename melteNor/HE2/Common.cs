using System.Drawing.Drawing2D;
using System.Windows.Forms;
using melteNor.HE2.Data;
using melteNor.HE2.Lyth;

namespace melteNor.HE2
{
    /// <summary>
    /// Статус имитационного режима
    /// </summary>
    public enum HeMode
    {
        /// <summary>
        /// Mode of the whole application, switched by the main window.
        /// </summary>
        Start,    // Начало работы
        Edit,    // Редактирование
        Page,    // Редактирование страниц
        Summary,    // Общее представление
    }

    /// <summary>
    /// Режим работы с колонкой страницы
    /// </summary>
    public enum PageEditMode
    {
        /// <summary>
        /// Selects the pointer tool behaviour on a page column.
        /// </summary>
        Select,    // Контурное выделение и перемещение границ колонок
        Hand,     // Перемещение чарта
        Pages       // Выдвижение и удаление страниц
    }

    /// <summary>
    /// Событие вывода текста в строке состояния
    /// </summary>
    /// <param name="text"></param>
    public delegate void HintHandler(string text);


    /// <summary>
    /// Делегат для события, связанного с документом
    /// </summary>
    /// <param name="doc">Документ</param>
    public delegate void DocEventHandler(Document doc);

    /// <summary>
    /// Делегат для события, связанного с чем-либо
    /// </summary>
    public delegate void EmptyEventHandler();
}
