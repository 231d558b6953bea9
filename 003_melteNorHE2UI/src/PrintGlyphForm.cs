using System;
using System.ComponentModel;
using System.Windows.Forms;

using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
/// <summary>
/// Свойства страницы или объекта страницы (текст, заголовок, область диаграмм, кривая,
/// шкала). Сетка правит сам объект; "Применить" и OK принимают правку, отмена возвращает
/// значения, бывшие до диалога (или до последнего "Применить").
/// </summary>
public class PrintGlyphForm : melteNor.UI.PropertiesDialog
{
    private readonly Glyph _glyph;
    private readonly PropertyGrid grid;
    private PropertyDescriptorCollection _props;
    private object[] _saved;

    public PrintGlyphForm(Glyph glyph)
    {
        _glyph = glyph;
        grid = new PropertyGrid();
        grid.ToolbarVisible = false;
        grid.SelectedObject = glyph;
        AddPage(grid, "Свойства");
        Text = "Свойства";
        Save();
    }

    /// <summary>
    /// true - правка принята (OK)
    /// </summary>
    public static bool Execute(Glyph glyph)
    {
        using (PrintGlyphForm dlg = new PrintGlyphForm(glyph))
        {
            if (dlg.ShowDialog() == DialogResult.OK)
                return true;
            dlg.Restore();
            return false;
        }
    }

    /// <summary>
    /// Ширина, высота и т.п. меняют объект без пересчёта: раскладку пересчитывает Update
    /// </summary>
    protected override void DoApply()
    {
        _glyph.Update();
        Save();
        HEdit2.Selected.UpdatePage();
    }

    // Запоминаются значения свойств, которые сетка может править
    private void Save()
    {
        _props = TypeDescriptor.GetProperties(_glyph, new Attribute[] { BrowsableAttribute.Yes });
        _saved = new object[_props.Count];
        for (int i = 0; i < _props.Count; i++)
            if (!_props[i].IsReadOnly)
                _saved[i] = _props[i].GetValue(_glyph);
    }

    // Возвращаются только изменённые значения. Перо - тот же объект, его цвет и толщину
    // возвращают PenColor и PenWidth.
    private void Restore()
    {
        bool changed = false;
        for (int i = 0; i < _props.Count; i++)
        {
            if (_props[i].IsReadOnly || Equals(_props[i].GetValue(_glyph), _saved[i]))
                continue;
            _props[i].SetValue(_glyph, _saved[i]);
            changed = true;
        }
        if (changed)
            _glyph.Update();
    }
}

}
