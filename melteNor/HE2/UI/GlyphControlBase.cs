using System.Windows.Forms;

using melteNor.HE2.Print;

namespace melteNor.HE2.UI
{
/// <summary>
/// Базовый контрол для панели редактирования глифика
/// </summary>

public class GlyphControlBase : System.Windows.Forms.UserControl
{
	/// <summary>
	/// Subclasses read the glyph in UpdateControl and write back to it in ApplyControl.
	/// </summary>
	public GlyphControlBase()
    {}

    private Glyph _glyph;

    /// <summary>
    /// Редактируемый глифик
    /// </summary>
    
    public Glyph Glyph
    {
        get {return _glyph;}
        // Assigning a glyph refreshes the UI at once, so the field is set before UpdateControl
        // runs.
        set {
            _glyph = value;
            UpdateControl();
        }
    }

    /// <summary>
    /// Содержимое глифика изменилось, обновить UI
    /// </summary>
    
    public virtual void UpdateControl()
    {
    }

    /// <summary>
    /// Применить изменения, внесенные в UI, к глифику.
    /// </summary>
    
    public virtual void ApplyControl()
    {
    }

    public override string ToString()
    {
        if(Glyph != null) return Glyph.ToString();
        return base.ToString();
    }
}

}
