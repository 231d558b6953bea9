using System.Drawing;
using System.Windows.Forms;

namespace melteNor.UI
{
	/// <summary>
	/// Used to store and control numerical float value through its representation as a text. Also indicated if the data is valid
	/// </summary>
	public class TextBoxFloat : TextBox
	{
		/// <summary>
		/// double representation of value
		/// </summary>
		public double Value
		{
			get { return Str.ToDouble(Text); }
			set { Text = Str.ToString(value); }
		}

		/// <summary>
		/// float representation of value
		/// </summary>
		public float ValueF
		{
			get { return Str.ToFloat(Text); }
			set { Text = Str.ToString(value); }
		}

		public bool IsValid
		{
			get { return Str.IsDouble(Text); }
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			base.OnTextChanged(e);
			// Recolours on every text change, including those made through the Value or ValueF
			// setters.
			SetBackColor();
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			// Re-enabling must bring back the validity colour.
			SetBackColor();
		}

		void SetBackColor()
		{
			// Validity colouring applies only while enabled; a disabled box always shows
			// ControlLight, whatever its text.
			if (Enabled)
				BackColor = IsValid ? SystemColors.Window : Color.LightPink;
			else
				BackColor = SystemColors.ControlLight;
		}
	}
}
