using System;
using melteNor.HE2.Data;

namespace melteNor.HE2.UI
{
    /// <summary>
    /// Интерфейс для импорта данных из произвольного файла
    /// </summary>
    public interface IImportFile
    {
        /// <summary>
        /// Получить массив имен кривых
        /// </summary>
        /// <returns>массив имен кривых в том порядке, в каком они находятся в файле</returns>
        string[] GetCurveNames();
        /// <summary>
        /// Получить размерность данных
        /// </summary>
        /// <param name="index">индекс кривой</param>
        string GetDimension(int index);
        /// <summary>
        /// Получить глубины начала и конца данных
        /// </summary>
        Range GetRange();
        /// <summary>
        /// Получить входной шаг
        /// </summary>
        double GetStep();
        /// <summary>
        /// Получить данные из файла
        /// </summary>
        /// <param name="index">индекс запрашиваемой кривой</param>
        /// <param name="range">интервал запрашиваемой кривой</param>
        /// <param name="data">куда записать данные</param>
        void GetData(int index, Range range, float[] data);
        /// <summary>
        /// Проверить, можно ли получить данные
        /// напр. у DLIS файла надо проверить
        /// </summary>
        int GetDataCount();
    }

    /// <summary>
    /// Интерфейс для манипулятора, связанного с GlyphSurface
    /// </summary>
    public interface IGlyphManipulator
    {
        /// <summary>
        /// Зарегистрировать себя в качестве манипулятора
        /// </summary>
        /// <param name="surface">поверхность</param>
        void Register(GlyphSurface surface);
        /// <summary>
        /// Отменить регистрацию себя
        /// </summary>
        void UnRegister();
    }
}
